using UnityEngine;

/// <summary>
/// Icon that lights when its multiplier has been bought.
/// </summary>
public class CheckActiveMultipliers : MonoBehaviour
{
	public BravoShopItem shopItem;
	public GameObject icon;

	public void EnableMultiplierIcon()
	{
		icon.SetActive(!shopItem.FirstTimeBuyed);
	}
}
