using UnityEngine;

/// <summary>
/// Offers a multiplier that is not bought yet; tapping it opens the purchase-hack window for it.
/// </summary>
public class BuyHacksButton : MonoBehaviour
{
	public BravoShopItem shopItem;
	public PurchaseHackWindow purchaseHackWindow;

	private SpriteBorderButton button;

	void Awake()
	{
		button = GetComponent<SpriteBorderButton>();
	}

	void OnEnable()
	{
		button.onTouch += OpenPurchaseWindow;
	}

	void OnDisable()
	{
		button.onTouch -= OpenPurchaseWindow;
	}

	public void Active()
	{
		gameObject.SetActive(shopItem.FirstTimeBuyed);
	}

	void OpenPurchaseWindow(InputManager.TouchCollision _collisionInfo)
	{
		BravoShop.Instance.Open("Buy Hacks GameOver");
		purchaseHackWindow.Open(shopItem);
	}
}
