/*
 * Presents a single entry point for the ad library, logging each request and forwarding it to the
 * Android binding, which ignores calls on other platforms. Static methods work without any
 * instance. Instance lazily creates a GameObject carrying this component for code that needs one.
 * Position and size enums and configuration URL fields are declared here for callers.
 */
using UnityEngine;


public class GAdsLibManager : MonoBehaviour {
   #region Custom Types Section
  /// <summary>
  /// Values are grouped by tens per row: Top=0, TopLeft=1, TopRight=2, Bottom=10 to BottomRight=12,
  /// Center=20 to CenterRight=22, and Default=99.
  /// </summary>
  public enum AdPosition { 
    Top = 0, TopLeft, TopRight,
    Bottom = 10, BottomLeft, BottomRight,
    Center = 20, CenterLeft, CenterRight,
    Default = 99
    };
  #endregion
 
	public enum AdSize { 
		iPhonePortrait = 0, 
		iPhoneLandscape, 
		iPadPortrait, 
		iPadLandscape,
		Android
	}
	public string ConfigUrl{
		get {return configUrl;}
		set{
			// Every assignment is logged before it is stored.
			Debug.Log(" [GAdsLib/Manager] Setting custom URL to: "+value);
			configUrl = value;}
	}
	
	#region Initialization and Singleton Section
	
	private static GAdsLibManager _instance;
	private string configUrl;
	public string configUrlIphone = null;
	public string configUrlIpad = null;
	public string configUrlAndroid = null;
	public string configUrlAmazon = null;
	#region Singleton
	private GAdsLibManager() {
		
		Init();
	}

    public static GAdsLibManager Instance
    {
       get {
           return GetInstance();
        }
    }

    private static GAdsLibManager GetInstance()
    {
        // Unity's overloaded null check also treats a destroyed component as null, so a new
        // GameObject named GAdsLibManager is created if the previous one was destroyed.
        if(_instance == null)
        {
            _instance = new GameObject("GAdsLibManager").AddComponent<GAdsLibManager>();
        }

        return _instance;
    }
	
	#endregion

    private void Init()
    {

    }
    #endregion

    #region Static methods
	public static void LoadAndroidAdsConfig(){
		Debug.Log( " [GAdsLib/Manager] Configuring ads in Android ");
		GAdsLibBindingAndroid.LoadAdsConfig();
	}

	public static void LoadiOSAdsManager(string gameObjectName){

	}
	
	public static void LoadAds(string jsonString){
		GAdsLibBindingAndroid.LoadAds(jsonString);
	}

	public static void LoadAdsTest(string jsonString){
		GAdsLibBindingAndroid.LoadAdsTest(jsonString);
	}

	public static void StartServingAds(){
		Debug.Log( " [GAdsLib/Manager] Start serving banner");
		GAdsLibBindingAndroid.StartServingAds();
	}

	public static void StopServingAds(){
		Debug.Log( " [GAdsLib/Manager] Stop serving banner");
		GAdsLibBindingAndroid.StopServingAds();
	}

	public static void ShowInterstitial(string gameObjectName)
	{
		Debug.Log( " [GAdsLib/Manager] Showing interstitial with feedback");
		GAdsLibBindingAndroid.ShowInterstitial(gameObjectName);
	}

	public static void CacheInterstitial(string gameObjectName)
	{
		Debug.Log( " [GAdsLib/Manager] Cache interstitial with feedback");
		GAdsLibBindingAndroid.CacheInterstitial(gameObjectName);
	}

	public static bool IsInterstitialCached()
	{
		return GAdsLibBindingAndroid.IsInterstitialCached();
	}

	public static void ShowCachedInterstitial(string gameObjectName)
	{
		Debug.Log( " [GAdsLib/Manager] Show cached interstitial with feedback");
		GAdsLibBindingAndroid.ShowCachedInterstitial(gameObjectName);
	}
	
	
	
	#endregion
}
