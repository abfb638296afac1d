// Stand-in for the Facebook SDK: logs in at once and keeps the feed posts and scores it was sent.
using System;
using System.Collections.Generic;

public class FB
{
	public static List<string> feedPosts = new List<string>();
	/// <summary>The player's scores, in the order posted.</summary>
	public static List<int> postedScores = new List<int>();

	/// <summary>Logs in and calls back at once: true when the app id is non-empty, else false.</summary>
	public static void Login(string _appId, Action<bool> _onLogin)
	{
		bool success = !string.IsNullOrEmpty(_appId);
		if (_onLogin != null)
			_onLogin(success);
	}

	public static void Feed(string _message)
	{
		feedPosts.Add(_message);
	}

	public static void PostScore(int _score)
	{
		postedScores.Add(_score);
	}

	/// <summary>A copy of the posted scores, highest first.</summary>
	public static List<int> GetScores(string _appId)
	{
		List<int> scores = new List<int>(postedScores);
		scores.Sort((_a, _b) => _b.CompareTo(_a));
		return scores;
	}

	public static void Reset()
	{
		feedPosts.Clear();
		postedScores.Clear();
	}
}
