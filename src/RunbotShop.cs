/*
 * Handles a completed store purchase. It looks up the bought item, counts the purchase, and
 * reports revenue and analytics. It then grants the item's effect by in-game name and saves.
 * PurchaseSuccessful receives the product id and store, and every change it makes goes into the
 * shared Blackboard save data.
 */
using UnityEngine;
using Prime31;

public class RunbotShop : BravoShop
{
    public override void PurchaseSuccessful (string _productId, BravoShopItem.ShopItemStore _store)
    {
        BravoShopItem bShopItem = SearchItem (_productId, _store);
        InAppRunbotShopItem inApp = bShopItem as InAppRunbotShopItem;

        inApp.FirstTimeBuyed = false;

        Blackboard.Instance.saveData.numberOfPurchases++;

        // Scene code sent to analytics: 0 for MainMenu, 1 for any level whose name contains "Game"
        // (e.g. "GameLevel2"), 2 otherwise.
        float scene = 0;

        if (Application.loadedLevelName == "MainMenu")
            scene = 0;
        else if (Application.loadedLevelName.Contains ("Game"))
            scene = 1;
        else
            scene = 2;

        double revenue = 0;
        // Revenue is tracked only when the price text parses: "1.99" sends 1.99, while unparsable
        // text skips this call but not the analytics events.
        if(double.TryParse(inApp.Price,out revenue))
          Adjust.trackRevenue (revenue, inApp.GetAdjustId (), null);

        BravoAnalytics.Instance.LogGAEvent ("Inapp Purchase:Product Id:" + bShopItem.premiumItunesProductId);
        BravoAnalytics.Instance.LogGAEvent ("Inapp Purchase:Player Type:" + Blackboard.Instance.saveData.GetPlayerType ());
        BravoAnalytics.Instance.LogGAEvent ("Inapp Purchase:Total Purchases", Blackboard.Instance.saveData.numberOfPurchases);
        BravoAnalytics.Instance.LogGAEvent("Inapp Purchase:Rank",Blackboard.Instance.GetPlayerRank());
        BravoAnalytics.Instance.LogGAEvent ("Inapp Purchase:Scene:" + scene);
        BravoAnalytics.Instance.LogGAEvent ("Inapp Purchase:Context:" + contextWhereOpened);

        // Items matching none of these four names fall through to the generic branch. It banks
        // quantity of coinType only for consumables with quantity above zero.
        if (bShopItem.inGameItemName == "CoinDoubler")
        {
            Debug.Log("HACKS You got CoinDoubler");
            Blackboard.Instance.saveData.doubleCoinsPurchased = true;
        }
        else if (bShopItem.inGameItemName == "XpDoubler")
        {
            Debug.Log("HACKS You got XpDoubler");
            Blackboard.Instance.saveData.doubleXpPurchased = true;
        }
        else if (bShopItem.inGameItemName == "RemoveAds")
        {
            Debug.Log("HACKS You got RemoveAds");

           if(bShopItem.FirstTimeBuyed)
                Blackboard.Instance.saveData.SetBankData(inApp.coinType,inApp.quantity);
        }
        else if (bShopItem.inGameItemName == "XpBoost")
        {
            Debug.Log("HACKS You got XPBoost");
            Blackboard.Instance.saveData.playerExperience = Blackboard.Instance.gameObject.GetComponent<ExperienceModule>().maxExperienceToMaxLevel;
            Debug.Log("HACKS Now XP is " + Blackboard.Instance.saveData.playerExperience);
        }
        else if (inApp.quantity > 0 && inApp.consumable == true)
        {
            Blackboard.Instance.saveData.SetBankData(inApp.coinType, inApp.quantity);
        }

        // One save after every save-data change above, including the purchase counter.
        Blackboard.Instance.SaveGame();


        // Any successful purchase, not only RemoveAds, turns ads off while they are still enabled.
        if (Blackboard.Instance.adsEnabled)
        {
            Blackboard.Instance.RemoveAds();
        }
    }
}
