/// <summary>
/// An item bought with real money. A consumable pack gives quantity to its bank and can be bought
/// again; the others are bought once.
/// </summary>
public class InAppRunbotShopItem : BravoShopItem
{
	public string Price;
	public string adjustId;
	public RunbotSaveGame.COIN_TYPES coinType;
	public int quantity;
	public bool consumable;

	public string GetAdjustId()
	{
		return adjustId;
	}

	public override bool CanBePurchased()
	{
		return consumable || base.CanBePurchased();
	}
}
