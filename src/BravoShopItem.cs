using UnityEngine;

/// <summary>
/// An item of the shop: its store ids and names. Whether it was bought is kept in the save.
/// </summary>
public class BravoShopItem : ScriptableObject
{
	public enum ShopItemStore
	{
		AppStore, GooglePlay
	}

	public delegate void StatusChangeHandler(bool _canBePurchased);
	public event StatusChangeHandler OnStatusChangeEvent;

	public string premiumItunesProductId;
	public string premiumGoogleProductId;
	public string inGameItemName;
	public string StoreTitle;

	private bool? lastStatus;

	/// <summary>
	/// True until the item is bought for the first time.
	/// </summary>
	public bool FirstTimeBuyed
	{
		get { return !Blackboard.Instance.saveData.purchasedItems.Contains(inGameItemName); }
		set
		{
			Blackboard.Instance.saveData.purchasedItems.Remove(inGameItemName);
			if (!value)
				Blackboard.Instance.saveData.purchasedItems.Add(inGameItemName);
		}
	}

	public string GetProductId(ShopItemStore _store)
	{
		return _store == ShopItemStore.GooglePlay ? premiumGoogleProductId : premiumItunesProductId;
	}

	public virtual bool CanBePurchased()
	{
		return FirstTimeBuyed;
	}

	/// <summary>
	/// Raises OnStatusChangeEvent when the item has become purchasable or not since the last check.
	/// </summary>
	public void CheckStatus()
	{
		bool status = CanBePurchased();
		if (lastStatus.HasValue && lastStatus.Value != status && OnStatusChangeEvent != null)
			OnStatusChangeEvent(status);
		lastStatus = status;
	}
}
