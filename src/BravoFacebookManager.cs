using UnityEngine;

/// <summary>
/// Logs the player in to Facebook; AllInfoReadyEvent tells that the login has finished.
/// </summary>
public class BravoFacebookManager : MonoBehaviour
{
	public delegate void AllInfoReadyHandler();
	public event AllInfoReadyHandler AllInfoReadyEvent;

	public string facebookAppId;

	public static BravoFacebookManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	public void Login()
	{
		FB.Login(facebookAppId, OnLogin);
	}

	void OnLogin(bool _loggedIn)
	{
		if (_loggedIn && AllInfoReadyEvent != null)
			AllInfoReadyEvent();
	}
}
