/*
 * Drives one shop entry's buy button from its BravoShopItemButton, cached in Awake. On enable, an
 * already purchased item shows its upgrade level at once. Otherwise the button is coloured by
 * availability, and the code subscribes to shop purchase and item status events. A matching
 * purchase hides the button and shakes in the level with particles; OnDisable unsubscribes.
 */
using UnityEngine;

public class RunbotShopInAppItem : MonoBehaviour
{
		public exSpriteBorder buyButton;
		public GameObject upgradeLevel;
    public GameObject particleEffectOnBuy;

    BravoShopItemButton shopItemButton;
    public Color enabledColor = new Color (0, 1, 0, 1);
    public Color disabledColor = new Color(.5f, .5f, .5f, 1);


    void Awake()
    {
        shopItemButton = GetComponent<BravoShopItemButton>();
    }

    void OnEnable()
    {

        // With no shop instance nothing is set up, and the button keeps its current look.
        if (BravoShop.Instance == null)
            return;

        Debug.Log("HACKS trying to enable button " + shopItemButton.shopitemTarget.inGameItemName + " " + shopItemButton.IsPurchased());
        if (shopItemButton.IsPurchased()) // buyed item
        {
            Debug.Log("HACKS IS PURCHASED. DISABLING... " + shopItemButton.shopitemTarget.inGameItemName);
            DisableButtonsOnPurchase();
        }
        else
        {
            Debug.Log("HACKS IS NOT PURCHASED " + shopItemButton.shopitemTarget.inGameItemName);
            if(BravoShop.Instance != null)
            BravoShop.Instance.onPurchaseSuccesfull += ItemPurchase;


            shopItemButton.GetInstancedShopitem().OnStatusChangeEvent += this.ShopitemStatusChange;

            // hide the upgrade level while not buyed
                    upgradeLevel.SetActive(false);

					ToggleBuyButton(shopItemButton.CanBePurchased());



        }


        
    }

	
    void OnDisable()
    {
        if (BravoShop.Instance != null)
        {
            BravoShop.Instance.onPurchaseSuccesfull -= ItemPurchase;

            // Unsubscribing is harmless even after the purchased path subscribed nothing, since
            // removing an absent delegate does nothing.
            shopItemButton.GetInstancedShopitem().OnStatusChangeEvent -= this.ShopitemStatusChange;
        }

    }

    void ItemPurchase(BravoShopItem _item)
    {
        Debug.Log("Item Button Purchased: " + _item.StoreTitle );

        // The shop event fires for every purchase, so only one whose in-game name matches this
        // button's target changes it.
        if (shopItemButton.shopitemTarget.inGameItemName == _item.inGameItemName)
        {


            DisableButtonsOnPurchase();
            Go.to(upgradeLevel.transform, 0.5f, new TweenConfig().shake(new Vector3(1.5f, 1.5f, 0), ShakeType.Scale));

            // Spawned one unit back along Z from the level object, keeping the prefab's own
            // rotation.
            Instantiate(particleEffectOnBuy, upgradeLevel.transform.position- Vector3.forward, particleEffectOnBuy.transform.rotation);


        }
    }

    void ShopitemStatusChange(bool _status)
    {
        // Status changes only recolour the button.
        ToggleBuyButton(_status);

    }

    void ToggleBuyButton(bool _enable)
    {
		if (_enable)
			buyButton.color = enabledColor;
		else
			buyButton.color = disabledColor;

    }


    /// <summary>
    /// Desables upgrade button and shows the level of the purchased item
    /// </summary>
    void DisableButtonsOnPurchase()
    {
        buyButton.gameObject.SetActive(false);

        upgradeLevel.SetActive(true);
    }




}
