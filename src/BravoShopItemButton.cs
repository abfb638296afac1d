/// <summary>
/// Buy button of one shop item: tapping it buys the item.
/// </summary>
public class BravoShopItemButton : UIControl
{
	public BravoShopItem shopitemTarget;

	/// <summary>
	/// The shop's own item that this button stands for.
	/// </summary>
	public BravoShopItem GetInstancedShopitem()
	{
		return BravoShop.Instance.SearchItem(shopitemTarget.premiumItunesProductId, BravoShopItem.ShopItemStore.AppStore);
	}

	public bool IsPurchased()
	{
		return !GetInstancedShopitem().CanBePurchased();
	}

	public bool CanBePurchased()
	{
		return GetInstancedShopitem().CanBePurchased();
	}

	public override void OnTouchUp(InputManager.TouchCollision _collisionInfo)
	{
		if (CanBePurchased())
			BravoShop.Instance.Purchase(GetInstancedShopitem());
	}
}
