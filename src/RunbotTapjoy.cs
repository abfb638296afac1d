/*
 * Connects to the Tapjoy offerwall when the component wakes and turns the plugin's callbacks into
 * game effects. A connect result sets the flag that IsAvailible reports. Earned points go to the
 * save data as soft currency and are logged through BravoAnalytics. Closing the offerwall triggers
 * a points query. Handlers are attached only while the component is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class RunbotTapjoy : MonoBehaviour {

		public string iosToken;
		public string androidToken;
		public string iosSecretKey;
		public string androidSecretKey;

		private bool serviceAvailible;

		 public static RunbotTapjoy Instance { get; protected set; }
	
		/// <summary>
		/// On Android the current thread is attached to JNI before the connect request. Platforms
		/// other than Android and iPhone send no request, which leaves serviceAvailible false.
		/// </summary>
		void Awake()
		{
			Instance = this;
			
				if(Application.platform == RuntimePlatform.Android)
				    AndroidJNI.AttachCurrentThread ();
			
				if(Application.platform == RuntimePlatform.Android)
                    TapjoyPlugin.RequestTapjoyConnect(androidToken, androidSecretKey);
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                    TapjoyPlugin.RequestTapjoyConnect(iosToken, iosSecretKey);
        
		}
	
		void Start () {
			
		}
	
		/// <summary>
		/// Each subscription to TapjoyPlugin's static events is undone in OnDisable, so a disabled
		/// component receives no callbacks.
		/// </summary>
		void OnEnable()
		{
			TapjoyPlugin.connectCallSucceeded += HandleTapjoyConnectSuccess;
			TapjoyPlugin.connectCallFailed += HandleTapjoyConnectFailed;
			TapjoyPlugin.tapPointsEarned += HandleTapPointsEarned;
			TapjoyPlugin.viewClosed += HandleTapjoyPluginviewClosed;
			TapjoyPlugin.getTapPointsSucceeded += HandleGetTapPointsSucceeded;

		}
		
		void OnDisable()
		{
			TapjoyPlugin.connectCallSucceeded -= HandleTapjoyConnectSuccess;
			TapjoyPlugin.connectCallFailed -= HandleTapjoyConnectFailed;
			TapjoyPlugin.tapPointsEarned -= HandleTapPointsEarned;
			TapjoyPlugin.viewClosed -= HandleTapjoyPluginviewClosed;
			TapjoyPlugin.getTapPointsSucceeded -= HandleGetTapPointsSucceeded;
		}

		void HandleTapjoyConnectSuccess ()
		{	
			Debug.Log("TAPJOY OK");
			serviceAvailible = true;

		}
		
		void HandleTapjoyConnectFailed ()
		{	
			Debug.Log("TAPJOY ERROR");
			serviceAvailible = false;
		}

		void HandleGetTapPointsSucceeded (int points)
		{
			print("HandleGetTapPointsSucceeded: " + points);
		}

		/// <summary>
		/// The earned amount is passed to SetBankData for the Soft coin type and recorded as the
		/// "Money" analytics parameter. It is then confirmed with the plugin's default alert.
		/// </summary>
		void HandleTapPointsEarned (int _points)
		{
			Debug.Log("Earned: " + _points + " BatteryCells from TapJoy");
			 
			Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, _points);

			BravoAnalytics.Instance.LogEventWithParameters("TapJoy Money Earned", new Dictionary<string, string> 
			                                        {
				{"Money", _points.ToString()}
			}, false);

			TapjoyPlugin.ShowDefaultEarnedCurrencyAlert();
		}
	
	void HandleTapjoyPluginviewClosed (TapjoyViewType obj)
	{
		if(obj == TapjoyViewType.OFFERWALL)
			TapjoyPlugin.GetTapPoints();
	}

	public bool IsAvailible()
	{
		return serviceAvailible;
	}

	public void OpenOffers()
	{
		BravoAnalytics.Instance.LogEvent("TapJoy Offerwall", false);
		TapjoyPlugin.ShowOffers();
	}

	
}
