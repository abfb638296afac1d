/*
 * Drives the ads manager through a scene on each platform and checks the state AdsLibBinding
 * keeps. On Android every manager call reaches the binding, and in the editor none does.
 * GAdsLibBinding, called directly with the platform set to Android, does nothing. A shared helper
 * runs the manager's set-up calls in order: load config, load both JSON strings, start serving and
 * cache an interstitial. It returns the binding's Gravity constants so each test can also check
 * their values on its platform.
 */
using com.gi.adslibrary;
using UnityEngine;
using Xunit;

public class AdsTests
{
	static int[] ConfigureCacheAndShow()
	{
		GAdsLibManager.LoadAndroidAdsConfig();
		GAdsLibManager.LoadAds("{\"ads\":1}");
		GAdsLibManager.LoadAdsTest("{\"test\":2}");
		GAdsLibManager.StartServingAds();
		GAdsLibManager.CacheInterstitial("Ads");
		// On Android these constants read 48, 80, 3, 5 and 17 in this order, and with the editor
		// platform all five read zero.
		return new[] { GAdsLibBindingAndroid.Gravity.TOP, GAdsLibBindingAndroid.Gravity.BOTTOM, GAdsLibBindingAndroid.Gravity.LEFT, GAdsLibBindingAndroid.Gravity.RIGHT, GAdsLibBindingAndroid.Gravity.CENTER };
	}

	[Fact]
	public void AndroidLoadsConfigServesBannerAndShowsCachedInterstitial()
	{
		Application.platform = RuntimePlatform.Android;
		GameOverScene.Build();
		Assert.True(GAdsLibManager.Instance);
		// Instance is a single object, so two reads give the same one.
		Assert.Same(GAdsLibManager.Instance, GAdsLibManager.Instance);
		Assert.Equal(new[] { 48, 80, 3, 5, 17 }, ConfigureCacheAndShow());
		Assert.True(AdsLibBinding.configLoaded);
		Assert.Equal("{\"ads\":1}", AdsLibBinding.adsJson);
		Assert.Equal("{\"test\":2}", AdsLibBinding.customConfigJson);
		Assert.True(AdsLibBinding.bannerServing);
		Assert.True(GAdsLibManager.IsInterstitialCached());
		GAdsLibManager.ShowCachedInterstitial("Ads");
		Assert.Equal(1, AdsLibBinding.interstitialsShown);
		// Showing the cached interstitial uses up the cache, so another show needs a new
		// CacheInterstitial first.
		Assert.False(GAdsLibManager.IsInterstitialCached());
		GAdsLibManager.StopServingAds();
		Assert.False(AdsLibBinding.bannerServing);
	}

	[Fact]
	public void EditorLeavesServiceUntouchedAndIosBindingIdlesOffIphone()
	{
		Application.platform = RuntimePlatform.LinuxEditor;
		GameOverScene.Build();
		// Both flags are set by hand so the test can see that the editor-platform calls below
		// leave them as they were.
		AdsLibBinding.bannerServing = AdsLibBinding.interstitialCached = true;
		GAdsLibManager.StopServingAds();
		GAdsLibManager.ShowCachedInterstitial("Ads");
		Assert.True(AdsLibBinding.bannerServing && AdsLibBinding.interstitialCached);
		AdsLibBinding.Reset();
		Assert.Equal(new int[5], ConfigureCacheAndShow());
		GAdsLibManager.ShowInterstitial("Ads");
		Assert.False(AdsLibBinding.configLoaded || AdsLibBinding.bannerServing || AdsLibBinding.interstitialCached);
		Assert.Null(AdsLibBinding.adsJson ?? AdsLibBinding.customConfigJson);
		Assert.Equal(0, AdsLibBinding.interstitialsShown);
		Assert.False(GAdsLibManager.IsInterstitialCached());

		Application.platform = RuntimePlatform.Android;
		// These calls bypass the manager and go to GAdsLibBinding. With the platform set to
		// Android they all return without any effect on the binding state.
		GAdsLibBinding.LoadAdManager("Ads");
		GAdsLibBinding.StartServingAds();
		GAdsLibBinding.CacheInterstitial("Ads");
		GAdsLibBinding.ShowInterstitial("Ads");
		GAdsLibBinding.ShowCachedInterstitial("Ads");
		GAdsLibBinding.StopServingAds();
		Assert.False(GAdsLibBinding.IsInterstitialCached());
	}

	[Fact]
	public void NewPlayerGetsBannerUntilAdsAreRemovedForGood()
	{
		GameOverScene scene = Play.Scene();
		Assert.True(AdsLibBinding.configLoaded && AdsLibBinding.bannerServing);
		scene.blackboard.RemoveAds();
		Assert.False(AdsLibBinding.bannerServing);
		// Reloading from the saved path shows that RemoveAds is stored: the next scene neither
		// loads the config nor starts the banner.
		Play.Scene(null, Application.persistentDataPath);
		Assert.False(AdsLibBinding.configLoaded || AdsLibBinding.bannerServing);
	}
}
