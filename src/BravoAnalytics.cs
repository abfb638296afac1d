/*
 * Sends game analytics to the FuseAPI and GameAnalytics SDKs through one MonoBehaviour that
 * outlives scene loads. The Instance getter creates that object from a Resources prefab on first
 * use. Each Awake overwrites the static reference with the copy that is waking. Callers log plain,
 * parameterised or relational events and level-ups. StartSession opens the Fuse session once per
 * run, using the key for the current platform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class BravoAnalytics : MonoBehaviour 
{

	private static BravoAnalytics instance;
	[HideInInspector]
	private bool sesionStarted = false;

	
	public bool debug = false;
	public bool usingFuse = true;
	
	public string fuseAppleApiKey;
	public string fuseAndroidApiKey;

	/// <summary>
	/// When no instance is held, the getter instantiates the prefab and takes its BravoAnalytics
	/// component. If the prefab is missing or has no such component, it logs an error and returns
	/// null.
	/// </summary>
	public static BravoAnalytics Instance {
		get{
			if (instance == null) { 
				GameObject prefab = Resources.Load("BravoAnalyticsForFuse") as GameObject;
				instance = prefab != null ? (Instantiate(prefab) as GameObject).GetComponent<BravoAnalytics> () : null;
				if (instance != null)
					UnityEngine.Object.DontDestroyOnLoad (instance.gameObject);
			} if (instance == null) {
				Debug.LogError("You must create a Prefab with BravoAnalyitics script attached in Resources directory");
			}
			
			return instance;
		}
	}

	/// <summary>
	/// Reads Instance so the prefab object is created now rather than on the first logging call.
	/// </summary>
	public void Initialize()
	{
		instance = Instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void OnApplicationQuit()
	{
		instance = null;
	}

	/// <summary>
	/// _timed is passed by the callers for services that time events; Fuse has no use for it.
	/// </summary>
	public void LogEvent(string _eventName, bool _timed = false)
	{
		FuseAPI.RegisterEvent(_eventName);
	}

	/// <summary>
	/// The dictionary is copied into a Hashtable for FuseAPI, and _timed is ignored here as well.
	/// </summary>
	public void LogEventWithParameters(string _eventName, Dictionary<string, string> _parameters, bool _timed = false)
	{
		FuseAPI.RegisterEvent(_eventName, new Hashtable(_parameters));
	}

	/// <summary>
	/// With _variables, one Fuse event is sent for each relational pair, and each carries all the
	/// variables: {Rank:5} with {a:1,b:2} gives RegisterEvent(name, "Rank", "5", {a:1,b:2}).
	/// Without them, all pairs go into one Hashtable and a single event is sent.
	/// </summary>
	public void LogRelationalEvent(string _eventName, Dictionary<string, string> _relational, Dictionary<string, float> _variables = null)
	{
		Hashtable values;
		string dump;
		if(_variables != null){
			foreach(KeyValuePair<string,string> kvp in _relational){
				values = new Hashtable();
				dump = "[";
				foreach(KeyValuePair<string,float> kvp2 in _variables){
					values.Add(kvp2.Key, kvp2.Value);
					dump += "{"+kvp2.Key + ":" + kvp2.Value+"}";
				}
				dump += "]";
				Debug.Log("Fuse Event: "+_eventName + " Parameter:{" + kvp.Key + " " + kvp.Value + "}  " + dump);
				FuseAPI.RegisterEvent(_eventName, kvp.Key, kvp.Value, values);
			}
		}else{
			Hashtable parameters = new Hashtable();	
			string dumpp = string.Empty;
			
			foreach(KeyValuePair<string,string> kvp in _relational){
				parameters.Add(kvp.Key, kvp.Value);
				dumpp += "Parameter:{" + kvp.Key + " " + kvp.Value + "}";
			}	
			Debug.Log ("Fuse Event: "+_eventName + " " + dumpp);
			FuseAPI.RegisterEvent(_eventName, parameters);
		}	
	}

	/// <summary>
	/// Design event for GameAnalytics, with an optional value.
	/// </summary>
	public void LogGAEvent(string _eventName, float? _value = null)
	{
		GameAnalytics.NewDesignEvent(_eventName, _value);
	}

	public void LogPlayerLevelUpEvent(int _levelAchieved)
	{
		FuseAPI.RegisterLevel(_levelAchieved);
	}

	/// <summary>
	/// The flag is set before the Fuse check, so later calls return early even when the session was
	/// skipped in the editor or with usingFuse off. Every platform other than iPhone uses the
	/// Android key.
	/// </summary>
	public void StartSession()
	{
		if(sesionStarted)
			return;

		sesionStarted = true;

		if(usingFuse && !Application.isEditor)
			FuseAPI.StartSession(Application.platform == RuntimePlatform.IPhonePlayer ? fuseAppleApiKey : fuseAndroidApiKey);
	}
}
