using UnityEngine;

/// <summary>
/// Popup that shows the item the reward box gives, with its sale price.
/// </summary>
public class PopUpInfoBoxReward : MonoBehaviour
{
	public BravoText elementName;
	public BravoText elementPrice;

	/// <summary>
	/// The price shows only when the item is offered for sale.
	/// </summary>
	public void Open(bool _forSale)
	{
		gameObject.SetActive(true);
		elementPrice.gameObject.SetActive(_forSale);
	}

	public void SetPopUpInformation(SkinsManager.ElementDefinition _element)
	{
		elementName.SetText(_element.name);
		elementPrice.SetText((int)_element.price);
		Open(true);
	}
}
