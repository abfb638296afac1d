/*
 * Calls into a Java ad library class through Unity's JNI bridge, doing work only when running on
 * Android. Each public method checks the platform and then calls a private helper. That helper
 * looks up the Java class and, for most calls, the current Unity activity, then invokes a static
 * Java method of matching purpose. No Java handles are kept between calls, and every call creates
 * fresh ones. The nested Gravity class reads Android layout gravity constants the same way.
 */
using UnityEngine;

public class GAdsLibBindingAndroid: MonoBehaviour {

	/// <summary>
	/// Creates a new class reference on each call; the Java class name must match the library
	/// packaged with the Android build.
	/// </summary>
	private static AndroidJavaClass GetAdsLibBinding(){
		
		return new AndroidJavaClass("com.gi.adslibrary.AdsLibBinding");
	}

	private static AndroidJavaObject GetContext(){ 
		// currentActivity on Unity's player class is the running Android activity, passed as the
		// first argument to the Java methods that take a context.
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	}

    public class Gravity
	{
		public static int TOP{
			get {return GetGravity("TOP");}
		}
		
		public static int BOTTOM{
			get {return GetGravity("BOTTOM");}
		}
		public static int LEFT{
			get {return GetGravity("LEFT");}
		}
		public static int RIGHT{
			get {return GetGravity("RIGHT");}
		}
		public static int CENTER{
			get {return GetGravity("CENTER");}
		}
		/// <summary>
		/// Reads the static int field of the given name from android.view.Gravity on every property
		/// access; off Android it returns 0, so every property reads 0 in the editor.
		/// </summary>
		private static int GetGravity(string gravityName){
			int gravity = 0;
			if(Application.platform == RuntimePlatform.Android){
				AndroidJavaClass Gravity =  new AndroidJavaClass("android.view.Gravity");
				gravity = Gravity.GetStatic<int>(gravityName);
				
			}
			return gravity;
		}
	}
	
	public static void LoadAdsConfig()
	{
		if(Application.platform == RuntimePlatform.Android){
			_loadAdsConfig();
		}
	}

	public static void LoadAds(string jsonString)
	{
		if(Application.platform == RuntimePlatform.Android){
			_loadAds(jsonString);
		}
	}

	/// <summary>
	/// Forwards the JSON to the Java method loadAdsConfigCustom rather than loadAds.
	/// </summary>
	public static void LoadAdsTest(string jsonString){
		if(Application.platform == RuntimePlatform.Android){
			_loadAdsConfigCustom(jsonString);
		}
	}
	
	public static void StartServingAds()
	{
		if(Application.platform == RuntimePlatform.Android){
			_startServingAds();
		}
	}
	public static void StopServingAds()
	{
		if(Application.platform == RuntimePlatform.Android){
			_stopServingAds();
		}
	}

	public static void ShowInterstitial(string gameObjectName)
	{
		if(Application.platform == RuntimePlatform.Android){
			_showInterstitial(gameObjectName);
		}
	}
	
	public static void CacheInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.Android){
			_cacheInterstitial(gameObjectName);
		}
	}
	
	public static bool IsInterstitialCached(){
		bool bIsCached = false;
		
		if(Application.platform == RuntimePlatform.Android){
			bIsCached = _isInterstitialCached();
		}
		
		return bIsCached;
	}
	
	public static void ShowCachedInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.Android){
			_showCachedInterstitial(gameObjectName);
		}
	}
	#region Calls to Ads Library native code
	private static void _startServingAds(){
		AndroidJavaObject context = GetContext();
		AndroidJavaClass binding = GetAdsLibBinding();
		binding.CallStatic("startServingAds",context);
	}

	private static void _stopServingAds(){
		AndroidJavaObject context =  GetContext();
		AndroidJavaClass binding = GetAdsLibBinding();
		binding.CallStatic("stopServingAds",context);
	}

	private static void _showInterstitial(string gameObjectName){
		AndroidJavaObject context = GetContext();
		AndroidJavaClass binding = GetAdsLibBinding();
		binding.CallStatic("showInterstitial", context,gameObjectName);
	}

	 private static void _cacheInterstitial(string gameObjectName){
		AndroidJavaObject context = GetContext();
		AndroidJavaClass binding = GetAdsLibBinding();
		binding.CallStatic("cacheInterstitial",context, gameObjectName);
	}

	/// <summary>
	/// Unlike the other helpers it passes no activity, so the Java method is called with no
	/// arguments and its boolean result is returned directly.
	/// </summary>
	private static bool _isInterstitialCached(){
		AndroidJavaClass binding = GetAdsLibBinding();
		return binding.CallStatic<bool>("isInterstitialCached");
	}

	private static void _showCachedInterstitial(string gameObjectName){
		AndroidJavaObject context = GetContext();
		AndroidJavaClass binding = GetAdsLibBinding();
		binding.CallStatic("showCachedInterstitial", context, gameObjectName);
	}

	/// <summary>
	/// Passes the JSON string alone with no activity; its contents are interpreted only on the Java
	/// side.
	/// </summary>
	private static void _loadAds(string jsonString){
		AndroidJavaClass binding = GetAdsLibBinding();
		binding.CallStatic("loadAds", jsonString);
	}
	
	private static void _loadAdsConfigCustom(string jsonString){
		AndroidJavaClass binding = GetAdsLibBinding();
		binding.CallStatic("loadAdsConfigCustom", jsonString);
	}
	
	private static void _loadAdsConfig(){
		AndroidJavaObject context =  GetContext();
		AndroidJavaClass binding = GetAdsLibBinding();
		binding.CallStatic("loadAdsConfig", context);
	}
	#endregion
	
}
