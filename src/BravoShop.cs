/*
 * Keeps the shop's item list, shows or hides its window, and sends each purchase to billing under
 * the product id for the current store. Billing results reach the shop only while it is enabled. A
 * success is granted by the subclass first, then every item rechecks its status, then listeners
 * get the matching item.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

/// <summary>
/// The shop window and its purchases. A purchase goes to the store's billing; when it is paid,
/// PurchaseSuccessful grants the item and onPurchaseSuccesfull tells the listeners.
/// </summary>
public abstract class BravoShop : MonoBehaviour
{
	public delegate void PurchaseSuccesfullHandler(BravoShopItem _item);
	public event PurchaseSuccesfullHandler onPurchaseSuccesfull;

	public List<BravoShopItem> items = new List<BravoShopItem>();
	public GameObject shopWindow;

	[HideInInspector] public string contextWhereOpened;

	public static BravoShop Instance { get; private set; }

	void Awake()
	{
		// The most recently awakened shop becomes Instance.
		Instance = this;
	}

	void Start()
	{
		foreach (BravoShopItem item in items)
			item.CheckStatus();
	}

	void OnEnable()
	{
		// Adding the handlers here and removing them in OnDisable keeps one handler per enabled
		// shop.
		InAppBilling.purchaseSucceededEvent += PurchaseSucceeded;
		InAppBilling.purchaseFailedEvent += PurchaseFailed;
	}

	void OnDisable()
	{
		InAppBilling.purchaseSucceededEvent -= PurchaseSucceeded;
		InAppBilling.purchaseFailedEvent -= PurchaseFailed;
	}

	public void Open(string _context)
	{
		contextWhereOpened = _context;
		shopWindow.SetActive(true);
	}

	public void Close()
	{
		shopWindow.SetActive(false);
	}

	public BravoShopItem SearchItem(string _productId, BravoShopItem.ShopItemStore _store)
	{
		// Returns the first match in items order, or null when no item has that id.
		return items.Find(x => x.GetProductId(_store) == _productId);
	}

	public void Purchase(BravoShopItem _item)
	{
		InAppBilling.purchaseProduct(_item.GetProductId(CurrentStore()));
	}

	public abstract void PurchaseSuccessful(string _productId, BravoShopItem.ShopItemStore _store);

	private static BravoShopItem.ShopItemStore CurrentStore()
	{
		// Any platform other than Android, the editor included, counts as the App Store.
		return Application.platform == RuntimePlatform.Android ? BravoShopItem.ShopItemStore.GooglePlay : BravoShopItem.ShopItemStore.AppStore;
	}

	void PurchaseSucceeded(string _productId)
	{
		PurchaseSuccessful(_productId, CurrentStore());
		foreach (BravoShopItem item in items)
			item.CheckStatus();
		if (onPurchaseSuccesfull != null)
			onPurchaseSuccesfull(SearchItem(_productId, CurrentStore()));
	}

	void PurchaseFailed(string _productId, string _error)
	{
		Debug.Log("Purchase of " + _productId + " failed: " + _error);
	}
}
