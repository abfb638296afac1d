/*
 * Shows a popup with whichever multiplier button targets the requested item, and closes itself and
 * the shop when the close button is touched or a purchase succeeds.
 */
using UnityEngine;

public class PurchaseHackWindow : MonoBehaviour {
	public BravoShopItemButton coinsMultiplier;
	public BravoShopItemButton xpMultiplier;
	public SpriteBorderButton closeButton;

	private void OnDisable(){
		// Close deactivates this object, which triggers this unsubscribe.
		BravoShop.Instance.onPurchaseSuccesfull-=PurchaseSuccesfull;
	}

	public void Open(BravoShopItem _itemToBuy){
		gameObject.SetActive(true);
		closeButton.onTouch+=Close;
		// Neither button appears when the item matches no target.
		if(_itemToBuy==coinsMultiplier.shopitemTarget)
			coinsMultiplier.gameObject.SetActive(true);
		else if(_itemToBuy==xpMultiplier.shopitemTarget)
			xpMultiplier.gameObject.SetActive(true);
		BravoShop.Instance.onPurchaseSuccesfull+=PurchaseSuccesfull;
	}

	public void Close(InputManager.TouchCollision _info){
		gameObject.SetActive(false);
		coinsMultiplier.gameObject.SetActive(false);
		xpMultiplier.gameObject.SetActive(false);
		closeButton.onTouch-=Close;
		BravoShop.Instance.Close();
	}

	private void PurchaseSuccesfull(BravoShopItem _item){
		Close(null);
	}
}
