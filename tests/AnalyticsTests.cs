/*
 * Checks that gameplay code sends its events through the scene's BravoAnalytics to both FuseAPI
 * and GameAnalytics. It also checks how relational events are split into separate Fuse events and
 * when a Fuse session starts. Each scene from Play.Scene begins with fresh counters, so counts
 * such as sessionsStarted are per scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
	[Fact]
	public void CallersEventsReachFuseAndGameAnalytics()
	{
		GameOverScene scene = Play.Scene(s => s.bravoCoins = 100);
		Assert.Equal(1, FuseAPI.sessionsStarted);
		Assert.Equal("runbot-fuse-android", FuseAPI.sessionKey);

		MissionsMenuRow row = scene.missionRows[0];
		row.Initialize(scene.missionManager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, 0), 0);
		Play.Tap(row.skipButton);
		Assert.Contains(GameAnalytics.designEvents, e => e.eventName == "Mission Reward:Skip:True" && e.value == null);
		// The balance event reports what is left after the skip: 100 coins minus a skip cost of 5
		// is 95.
		Assert.Contains(GameAnalytics.designEvents, e => e.eventName == "Mission Reward:BravoCoins Balance" && e.value == 95);
	}

	[Fact]
	public void RelationalEventsSplitByPairOnlyWithVariablesAndLevelUpRegisters()
	{
		GameOverScene scene = Play.Scene();
		FuseAPI.events.Clear();
		Dictionary<string, string> pairs = new Dictionary<string, string> { { "Rank", "3" }, { "Mode", "Run" } };
		// With a variables dictionary, each key-value pair becomes its own event. That event
		// carries the pair in paramName and paramValue and the variables as its parameters.
		scene.analytics.LogRelationalEvent("Share", pairs, new Dictionary<string, float> { { "Meters", 120 }, { "Cells", 7 } });
		Assert.Equal(2, FuseAPI.events.Count);
		Assert.Equal(new[] { "Rank=3", "Mode=Run" }, FuseAPI.events.ConvertAll(e => e.paramName + "=" + e.paramValue));
		foreach (FuseEvent e in FuseAPI.events)
		{
			Assert.Equal("Share", e.name);
			Assert.Equal(2, e.parameters.Count);
			Assert.Equal(120f, e.parameters["Meters"]);
			Assert.Equal(7f, e.parameters["Cells"]);
		}

		// Without variables, the pairs are sent together as the parameters of one event, which has
		// no paramName.
		scene.analytics.LogRelationalEvent("Share", pairs);
		FuseEvent all = Assert.Single(FuseAPI.events.GetRange(2, FuseAPI.events.Count - 2));
		Assert.Null(all.paramName);
		Assert.Equal("3", all.parameters["Rank"]);
		Assert.Equal("Run", all.parameters["Mode"]);

		scene.analytics.LogPlayerLevelUpEvent(4);
		Assert.Equal(4, Assert.Single(FuseAPI.levels));
	}

	[Fact]
	public void SessionStartsOnceAndNeverWithFuseOffOrInTheEditor()
	{
		GameOverScene scene = Play.Scene();
		scene.analytics.StartSession();
		Assert.Equal(1, FuseAPI.sessionsStarted);

		GameObject go = new GameObject("Analytics");
		go.SetActive(false);
		// The object is built inactive so usingFuse and the key are set before the component
		// wakes. Neither call below starts a second session.
		BravoAnalytics off = go.AddComponent<BravoAnalytics>();
		off.usingFuse = false;
		off.fuseAndroidApiKey = "other";
		go.SetActive(true);
		off.StartSession();
		off.usingFuse = true;
		off.StartSession();
		Assert.Equal(1, FuseAPI.sessionsStarted);

		scene = Play.Scene(null, null, RuntimePlatform.LinuxEditor);
		// The platform in effect when the scene is built decides this, so switching to Android
		// afterwards still starts no session.
		Application.platform = RuntimePlatform.Android;
		scene.analytics.StartSession();
		Assert.Equal(0, FuseAPI.sessionsStarted);

		Play.Scene(null, null, RuntimePlatform.IPhonePlayer);
		Assert.Equal("runbot-fuse-ios", FuseAPI.sessionKey);
	}
}
