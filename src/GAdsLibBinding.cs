/*
 * Exposes static wrappers over native ad functions linked into the iOS player binary, and forwards
 * each call only when the app runs on iPhone. The extern declarations bind by name to C symbols
 * through the internal import. Each public method checks the platform first, so the same calls do
 * nothing in the editor and on other targets.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class GAdsLibBinding : MonoBehaviour {

	#region Native iOS calls
	/// <summary>
	/// The __Internal library name resolves these symbols from code statically linked into the iOS
	/// app, so each name must match an exported C function exactly.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _loadAdManager(string gameObjectName);
	[DllImport ("__Internal")]
	private static extern void _startServingAds(); 
	[DllImport ("__Internal")]
	private static extern void _stopServingAds();
	[DllImport ("__Internal")]
	private static extern void _showIntersitalWithCallBack(string gameObjectName);  

	[DllImport ("__Internal")]
	private static extern void _cacheIntersitalWithCallBack(string gameObjectName);
	[DllImport ("__Internal")]
	private static extern bool _isInterstitialCached();
	[DllImport ("__Internal")]
	private static extern void _showCachedIntersitalWithCallBack(string gameObjectName);
	#endregion

	#region iOS calls
	public static void LoadAdManager(string gameObjectName){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			_loadAdManager(gameObjectName);
	}
	
	public static void StartServingAds(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			_startServingAds();
	}
	public static void StopServingAds(){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			_stopServingAds();
	}
	
	public static void ShowInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			_showIntersitalWithCallBack(gameObjectName);
	}
	
	public static void CacheInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			_cacheIntersitalWithCallBack(gameObjectName);
	}
	public static bool IsInterstitialCached(){
		// Stays false off iPhone, so callers on other platforms always see no cached interstitial.
		bool ret = false;
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			ret = _isInterstitialCached();
		return ret;
	}
	public static void ShowCachedInterstitial(string gameObjectName){
		if(Application.platform == RuntimePlatform.IPhonePlayer)
			_showCachedIntersitalWithCallBack(gameObjectName);
	}
	#endregion
}
