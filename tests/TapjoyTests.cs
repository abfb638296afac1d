/*
 * Checks how RunbotTapjoy connects to Tapjoy, turns earned tap points into battery cells, and
 * reports them through the static counters and callbacks of TapjoyPlugin and FuseAPI.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TapjoyTests
{
	[Fact]
	public void ConnectsAfterWakingThenBanksEarnedPointsWithEventAndAlert()
	{
		// The platform is set before Build because the connect request is made while building; the
		// LinuxEditor scene at the end of the next test makes none.
		Application.platform = RuntimePlatform.Android;
		GameOverScene scene = GameOverScene.Build();
		Assert.False(scene.tapjoy.IsAvailible());
		Assert.Equal(1, TapjoyPlugin.connectRequests);
		// The connect request goes out at build time, but availability only appears after one
		// frame step.
		Engine.Step(Program.FrameTime);
		Assert.True(scene.tapjoy.IsAvailible());

		int cells = scene.blackboard.saveData.batteryCells;
		// Earning 50 points adds 50 cells, logs a Fuse event whose Money value is "50", and shows
		// one alert.
		TapjoyPlugin.tapPointsEarned(50);
		Assert.Equal(cells + 50, scene.blackboard.saveData.batteryCells);
		FuseEvent earned = FuseAPI.events.Find(e => e.name == "TapJoy Money Earned");
		Assert.Equal("50", earned.parameters["Money"]);
		Assert.Equal(1, TapjoyPlugin.earnedCurrencyAlertsShown);
	}

	[Fact]
	public void FailedConnectOfferWallBalanceAndDisabledStopsBanking()
	{
		GameOverScene scene = Play.Scene();
		// The scene's own component is disabled so that only the new one handles the plugin
		// callbacks.
		scene.tapjoy.enabled = false;
		GameObject go = new GameObject("Tapjoy");
		// The object stays inactive while the fields are set, so they are in place when the
		// component wakes; with these values it never becomes available.
		go.SetActive(false);
		RunbotTapjoy tapjoy = go.AddComponent<RunbotTapjoy>();
		tapjoy.androidToken = "";
		tapjoy.androidSecretKey = "key";
		go.SetActive(true);
		Play.Seconds(0.1f);
		Assert.False(tapjoy.IsAvailible());

		tapjoy.OpenOffers();
		Assert.Equal("TapJoy Offerwall", FuseAPI.events[FuseAPI.events.Count - 1].name);
		Assert.True(TapjoyPlugin.offerWallOpen);
		List<string> log = Play.Log();
		TapjoyPlugin.tapPoints = 30;
		// Closing a video view fetches no balance; only closing the offer wall leads to the
		// "HandleGetTapPointsSucceeded: 30" log line.
		TapjoyPlugin.viewClosed(TapjoyViewType.VIDEO);
		Play.Seconds(0.1f);
		Assert.DoesNotContain(log, l => l.StartsWith("HandleGetTapPoints"));
		TapjoyPlugin.viewClosed(TapjoyViewType.OFFERWALL);
		Play.Seconds(0.1f);
		Assert.Contains("HandleGetTapPointsSucceeded: 30", log);

		tapjoy.enabled = false;
		int cells = scene.blackboard.saveData.batteryCells;
		// With the component disabled, the earned points are not banked; the ?. allows for no
		// handler being subscribed at all.
		TapjoyPlugin.tapPointsEarned?.Invoke(50);
		Assert.Equal(cells, scene.blackboard.saveData.batteryCells);

		Play.Scene(null, null, RuntimePlatform.LinuxEditor);
		Assert.Equal(0, TapjoyPlugin.connectRequests);
	}
}
