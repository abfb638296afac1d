using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player's best distance on Facebook and the app's score list.
/// </summary>
public class FacebookScores : MonoBehaviour
{
	[HideInInspector] public List<int> scores;

	public void PostFacebookScores(int _score)
	{
		FB.PostScore(_score);
	}

	/// <summary>
	/// Without _refresh, a list already received is kept. _onScoresReady may be null.
	/// </summary>
	public void RequestScores(string _appId, bool _refresh, Action _onScoresReady)
	{
		if (scores == null || _refresh)
			scores = FB.GetScores(_appId);
		if (_onScoresReady != null)
			_onScoresReady();
	}
}
