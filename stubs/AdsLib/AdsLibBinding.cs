// Stand-in for the Java ads service com.gi.adslibrary.AdsLibBinding: keeps what it was asked to do for a test to read.
using UnityEngine;

namespace com.gi.adslibrary
{
	/// <summary>Reached by reflection, so the method names and parameter types must stay as they are.</summary>
	public class AdsLibBinding
	{
		public static bool configLoaded;
		public static string adsJson;
		public static string customConfigJson;
		public static bool bannerServing;
		public static bool interstitialCached;
		/// <summary>Interstitials shown, by showInterstitial and showCachedInterstitial alike.</summary>
		public static int interstitialsShown;

		public static void loadAdsConfig(AndroidJavaObject _activity)
		{
			if (_activity != null)
				configLoaded = true;
		}

		public static void loadAds(string _json)
		{
			adsJson = _json;
		}

		public static void loadAdsConfigCustom(string _json)
		{
			customConfigJson = _json;
		}

		public static void startServingAds(AndroidJavaObject _activity)
		{
			bannerServing = true;
		}

		public static void stopServingAds(AndroidJavaObject _activity)
		{
			bannerServing = false;
		}

		public static void showInterstitial(AndroidJavaObject _activity, string _gameObjectName)
		{
			interstitialsShown++;
		}

		public static void cacheInterstitial(AndroidJavaObject _activity, string _gameObjectName)
		{
			interstitialCached = true;
		}

		public static bool isInterstitialCached()
		{
			return interstitialCached;
		}

		/// <summary>Shows the cached interstitial only if there is one, which uses it up.</summary>
		public static void showCachedInterstitial(AndroidJavaObject _activity, string _gameObjectName)
		{
			if (!interstitialCached)
				return;
			interstitialCached = false;
			interstitialsShown++;
		}

		public static void Reset()
		{
			configLoaded = false;
			adsJson = null;
			customConfigJson = null;
			bannerServing = false;
			interstitialCached = false;
			interstitialsShown = 0;
		}
	}
}
