/*
 * Drives the game-over scene's shop through taps and through direct purchase callbacks, then
 * checks what each purchase grants, saves, reports and shows. Play.Scene builds a fresh scene.
 * InAppBilling.SetPaysForTesting decides whether the next purchase request succeeds.
 * Adjust.revenues, GameAnalytics.designEvents and AdsLibBinding.bannerServing record the side
 * effects that the assertions read. Row finds the shop row bound to an item, and TapRow taps that
 * row and then lets 0.1 seconds pass before any assertion reads the outcome.
 */
using System;
using System.Collections.Generic;
using com.gi.adslibrary;
using Prime31;
using UnityEngine;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Matches rows by their BravoShopItemButton target rather than by position; Array.Find returns
	/// null when no row holds the item.
	/// </summary>
	static RunbotShopInAppItem Row(GameOverScene _scene, BravoShopItem _item)
	{
		return Array.Find(_scene.shopRows, r => r.GetComponent<BravoShopItemButton>().shopitemTarget == _item);
	}

	static void TapRow(GameOverScene _scene, BravoShopItem _item)
	{
		Play.Tap(Row(_scene, _item).GetComponent<BravoShopItemButton>());
		Play.Seconds(0.1f);
	}

	[Fact]
	public void PaidTapOnShopRowGrantsDoublerSavesItAndTurnsAdsOff()
	{
		GameOverScene scene = Play.Scene();
		// The folder is captured before any purchase so the reload at the end reads the same
		// persistent data.
		string folder = Application.persistentDataPath;
		Assert.True(AdsLibBinding.bannerServing);
		// Without this call the purchase is declined, as the next test shows.
		InAppBilling.SetPaysForTesting(true);
		scene.shop.Open("Main Shop");
		TapRow(scene, scene.coinDoubler);

		RunbotSaveGame save = scene.blackboard.saveData;
		Assert.True(save.doubleCoinsPurchased);
		Assert.Equal(1, save.numberOfPurchases);
		Assert.False(scene.blackboard.adsEnabled);
		Assert.False(AdsLibBinding.bannerServing);
		RevenueEvent revenue = Assert.Single(Adjust.revenues);
		Assert.Equal(1.99, revenue.amount);
		Assert.Equal("adjust-CoinDoubler", revenue.eventToken);
		List<string> events = GameAnalytics.designEvents.ConvertAll(e => e.eventName);
		Assert.Contains("Inapp Purchase:Product Id:com.runbot.coindoubler", events);
		Assert.Contains("Inapp Purchase:Scene:1", events);
		Assert.Contains("Inapp Purchase:Context:Main Shop", events);
		// Only the bought row swaps its buy button for its upgrade-level marker; every other row
		// still offers a buy button.
		foreach (RunbotShopInAppItem row in scene.shopRows)
		{
			bool bought = row == Row(scene, scene.coinDoubler);
			Assert.Equal(!bought, row.buyButton.gameObject.activeSelf);
			Assert.Equal(bought, row.upgradeLevel.activeSelf);
		}

		// A second tap on an owned item sends no new billing request, so the count stays at 1.
		TapRow(scene, scene.coinDoubler);
		Assert.Equal(1, InAppBilling.purchaseRequests);
		TapRow(scene, scene.xpDoubler);
		Assert.True(save.doubleXpPurchased);

		// A scene rebuilt from the same folder shows that both flags and the count of 2 were
		// persisted, not only held in memory.
		RunbotSaveGame reloaded = Play.Scene(null, folder).blackboard.saveData;
		Assert.True(reloaded.doubleCoinsPurchased);
		Assert.True(reloaded.doubleXpPurchased);
		Assert.Equal(2, reloaded.numberOfPurchases);
	}

	[Fact]
	public void DeclinedPaymentGrantsNothingAndKeepsBuyButtonAndAds()
	{
		GameOverScene scene = Play.Scene();
		// The log is captured before the tap so the failure message lands in it.
		List<string> log = Play.Log();
		scene.shop.Open("Main Shop");
		TapRow(scene, scene.coinDoubler);

		// A declined payment still counts as one request sent to billing.
		Assert.Equal(1, InAppBilling.purchaseRequests);
		Assert.Contains("Purchase of com.runbot.coindoubler failed: Payment declined", log);
		Assert.False(scene.blackboard.saveData.doubleCoinsPurchased);
		Assert.Equal(0, scene.blackboard.saveData.numberOfPurchases);
		Assert.True(Row(scene, scene.coinDoubler).buyButton.gameObject.activeSelf);
		Assert.True(scene.blackboard.adsEnabled);
		Assert.True(AdsLibBinding.bannerServing);
	}

	[Fact]
	public void ItemRulesForRemoveAdsXpBoostAndConsumablePacks()
	{
		GameOverScene scene = Play.Scene();
		RunbotSaveGame save = scene.blackboard.saveData;
		BravoShopItem.ShopItemStore store = BravoShopItem.ShopItemStore.GooglePlay;

		// The coin balance is recorded first to show that remove-ads grants no coins.
		int coins = save.bravoCoins;
		// Calling PurchaseSuccessful directly skips billing and taps and applies the item's effect
		// alone.
		scene.shop.PurchaseSuccessful("com.runbot.removeads", store);
		Assert.Equal(coins, save.bravoCoins);
		Assert.False(scene.blackboard.adsEnabled);
		Assert.False(AdsLibBinding.bannerServing);

		scene.shop.PurchaseSuccessful("com.runbot.xpboost", store);
		Assert.Equal(scene.blackboard.experienceModule.maxExperienceToMaxLevel, save.playerExperience);

		InAppBilling.SetPaysForTesting(true);
		scene.shop.Open("Main Shop");
		// Cleared so only the two coin-pack taps are counted below.
		Adjust.revenues.Clear();
		TapRow(scene, scene.coinsPack);
		TapRow(scene, scene.coinsPack);
		// The pack can be bought again, unlike the doubler: two taps add 200 coins and report two
		// revenues of 4.99.
		Assert.Equal(coins + 200, save.bravoCoins);
		Assert.Equal(2, Adjust.revenues.Count);
		Assert.All(Adjust.revenues, r => Assert.Equal(4.99, r.amount));

		int cells = save.batteryCells;
		scene.shop.PurchaseSuccessful("com.runbot.batterypack", store);
		Assert.Equal(cells + 5000, save.batteryCells);
		// The direct battery-pack call adds 5000 cells but reports no revenue, so the count stays
		// at the 2 from the taps.
		Assert.Equal(2, Adjust.revenues.Count);
	}

	[Fact]
	public void PurchaseHackWindowOpensClosesAndClosesOnceOnPurchase()
	{
		GameOverScene scene = Play.Scene();
		PurchaseHackWindow window = scene.purchaseHackWindow;
		// The results panel and its buy button are made active first so the tap reaches the hacks
		// window.
		scene.results.gameObject.SetActive(true);
		scene.results.batteriesMultiplierBuyButton.Active();
		SpriteBorderButton hacks = scene.results.batteriesMultiplierBuyButton.GetComponent<SpriteBorderButton>();

		Play.Tap(hacks);
		Assert.True(window.gameObject.activeSelf);
		Assert.True(window.coinsMultiplier.gameObject.activeSelf);
		Assert.False(window.xpMultiplier.gameObject.activeSelf);
		Assert.True(scene.shop.shopWindow.activeSelf);
		// Opening from this button records its own context instead of "Main Shop".
		Assert.Equal("Buy Hacks GameOver", scene.shop.contextWhereOpened);

		// Closing the hacks window also closes the shop window beneath it.
		Play.Tap(window.closeButton);
		Assert.False(window.gameObject.activeSelf);
		Assert.False(window.coinsMultiplier.gameObject.activeSelf);
		Assert.False(scene.shop.shopWindow.activeSelf);

		// A paid purchase made through the window closes both the window and the shop once it
		// completes.
		InAppBilling.SetPaysForTesting(true);
		Play.Tap(hacks);
		Play.Tap(window.coinsMultiplier);
		Play.Seconds(0.1f);
		Assert.True(scene.blackboard.saveData.doubleCoinsPurchased);
		Assert.False(window.gameObject.activeSelf);
		Assert.False(scene.shop.shopWindow.activeSelf);

		// By contrast, a purchase from the main shop leaves the shop window open.
		scene.shop.Open("Main Shop");
		TapRow(scene, scene.xpDoubler);
		Assert.True(scene.blackboard.saveData.doubleXpPurchased);
		Assert.True(scene.shop.shopWindow.activeSelf);
	}
}
