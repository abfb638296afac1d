// Stand-in for the Tapjoy offer-wall plugin: answers connect and balance requests on a later frame.
using System;
using UnityEngine;

public enum TapjoyViewType
{
	OFFERWALL,
	DAILY_REWARD,
	VIDEO
}

/// <summary>
/// The callbacks are plain delegate fields, not events, so the host can raise them as the
/// service would (for example viewClosed or tapPointsEarned).
/// </summary>
public class TapjoyPlugin
{
	public static Action connectCallSucceeded;
	public static Action connectCallFailed;
	public static Action<int> tapPointsEarned;
	public static Action<int> getTapPointsSucceeded;
	public static Action<TapjoyViewType> viewClosed;

	/// <summary>The player's balance on the service; the host may set it.</summary>
	public static int tapPoints;
	public static int connectRequests;
	public static bool offerWallOpen;
	public static int earnedCurrencyAlertsShown;

	// Answers asked for before a Reset are dropped.
	private static int generation;

	/// <summary>Succeeds on a later frame when both the app id and the secret key are non-empty.</summary>
	public static void RequestTapjoyConnect(string _appId, string _secretKey)
	{
		connectRequests++;
		bool succeeds = !string.IsNullOrEmpty(_appId) && !string.IsNullOrEmpty(_secretKey);
		AnswerLater(delegate
		{
			Action handler = succeeds ? connectCallSucceeded : connectCallFailed;
			if (handler != null)
				handler();
		});
	}

	public static void ShowOffers()
	{
		offerWallOpen = true;
	}

	/// <summary>Answers on a later frame with the balance held in tapPoints at that time.</summary>
	public static void GetTapPoints()
	{
		AnswerLater(delegate
		{
			if (getTapPointsSucceeded != null)
				getTapPointsSucceeded(tapPoints);
		});
	}

	public static void ShowDefaultEarnedCurrencyAlert()
	{
		earnedCurrencyAlertsShown++;
	}

	public static void Reset()
	{
		connectCallSucceeded = null;
		connectCallFailed = null;
		tapPointsEarned = null;
		getTapPointsSucceeded = null;
		viewClosed = null;
		tapPoints = 0;
		connectRequests = 0;
		offerWallOpen = false;
		earnedCurrencyAlertsShown = 0;
		generation++;
	}

	private static void AnswerLater(Action _answer)
	{
		int askedIn = generation;
		Answer answer = new GameObject("Tapjoy (hidden answer)").AddComponent<Answer>();
		answer.pending = delegate
		{
			if (askedIn == generation)
				_answer();
		};
	}

	/// <summary>Runs its action on its first Update, which is on the next frame, then goes away.</summary>
	private sealed class Answer : MonoBehaviour
	{
		internal Action pending;

		private void Update()
		{
			Destroy(gameObject);
			pending();
		}
	}
}
