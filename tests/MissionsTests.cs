/*
 * Drives the mission rows on the game-over screen and the mission manager behind them. It checks
 * how a finished mission pays out and is replaced, what a skip costs, how the manager keeps slots
 * from sharing a mission, and when a mission unlocks. Row gives slot 0 a BASIC mission with
 * progress already added. A row replaces its mission by asking the manager for the same slot
 * again, and the new mission shows after a half-second slide that the timed checks rely on.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class MissionsTests
{
	/// <summary>
	/// Hands row 0 its mission as the missions screen would, after a run that added the progress.
	/// </summary>
	private static MissionsMenuRow Row(GameOverScene _scene, float _progress, out BravoMission _mission)
	{
		_mission = _scene.missionManager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, 0);
		_mission.StartPlaying();
		_mission.AddProgress(_progress);
		// Initialize runs after the progress is added, so the row opens on a mission that may
		// already be complete.
		_scene.missionRows[0].Initialize(_mission, 0);
		return _scene.missionRows[0];
	}

	[Fact]
	public void CompletedMissionPaysItsRewardOnceAndSlidesInTheNext()
	{
		GameOverScene scene = Play.Scene();
		BravoMission mission;
		MissionsMenuRow row = Row(scene, 600, out mission);
		Play.Seconds(0.2f);
		// The reward button appears after a short delay: it is still hidden at 0.2 seconds and
		// shown by 1.2.
		Assert.False(row.getRewardButton.gameObject.activeSelf);
		Play.Seconds(1);
		Assert.True(row.getRewardButton.gameObject.activeSelf);
		Assert.False(row.skipButton.gameObject.activeSelf);
		Assert.Equal("Run 500 m in one game", row.missionDescriptionText.GetText());
		Assert.Equal("250", row.rewardQuantityText.GetText());
		Assert.True(row.batteryIconReward.activeSelf);
		Assert.Equal(row.completedColor, row.bordersToChangeColor[0].color);
		Assert.True(row.completedParticles.isPlaying);
		Assert.Contains(row.completedSound, scene.sound.GetComponent<AudioSource>().clipsPlayed);

		Play.Tap(row.getRewardButton);
		// The second tap pays nothing more, so the total stays at 250 cells.
		Play.Tap(row.getRewardButton);
		Assert.Equal(250, scene.blackboard.saveData.batteryCells);
		Assert.Contains(GameAnalytics.designEvents, e => e.eventName == "Mission Reward:Id:MISSION_RUN_BASIC");
		// The skip button's collider is off while the next mission slides in, and it is back on
		// after half a second.
		Assert.False(row.skipButton.collider.enabled);
		Play.Seconds(0.5f);
		Assert.Equal("Collect 200 battery cells", row.missionDescriptionText.GetText());
		Assert.True(row.skipButton.collider.enabled);
		// Completing raises the mission's difficulty to 2, while skipping leaves it at 1.
		Assert.Equal(2, mission.GetCurrentDifficulty());
	}

	[Fact]
	public void SkipTakesItsCostOrOpensTheShop()
	{
		GameOverScene scene = Play.Scene();
		BravoMission mission;
		MissionsMenuRow row = Row(scene, 100, out mission);
		Assert.Equal("5", row.skipQuantityText.GetText());
		// With no coins, the skip price shows in noMoneyColor.
		Assert.Equal(row.noMoneyColor, row.skipQuantityText.GetColor());
		Play.Tap(row.skipButton);
		Assert.True(scene.shop.shopWindow.activeSelf);
		Assert.Equal("Skip Missions No Money GameOver", scene.shop.contextWhereOpened);

		// SetBankData adds the amount, so the player now holds 12 coins and the label leaves
		// noMoneyColor.
		scene.blackboard.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Hard, 12);
		Assert.NotEqual(row.noMoneyColor, row.skipQuantityText.GetColor());
		Play.Tap(row.skipButton);
		// The skip takes its cost: 12 − 5 = 7.
		Assert.Equal(7, scene.blackboard.saveData.bravoCoins);
		Play.Seconds(0.5f);
		Assert.Equal("Collect 200 battery cells", row.missionDescriptionText.GetText());
		Assert.Equal(1, mission.GetCurrentDifficulty());
	}

	[Fact]
	public void ManagerNeverHandsOutAMissionAnotherSlotHolds()
	{
		GameOverScene scene = Play.Scene();
		BravoMissionManager manager = scene.missionManager;
		List<BravoMission> held = new List<BravoMission>();
		for (int slot = 0; slot < 3; slot++)
			held.Add(manager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, slot));
		Assert.Equal(3, new HashSet<BravoMission>(held).Count);
		BravoMission next = manager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, 0);
		Assert.DoesNotContain(next, held);
		Assert.Equal(BravoMission.GLOBAL_DIFFICULTY.BASIC, next.difficulty);
		// Slot 0 gave up held[0] for its new mission, so held[0] is free again and goes to slot 3.
		Assert.Same(held[0], manager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, 3));
		// With four BASIC missions handed out, slots 0 and 1 get no further BASIC one, while a
		// NORMAL mission is still available.
		Assert.Null(manager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, 0));
		Assert.Null(manager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, 1));
		Assert.Equal(BravoMission.GLOBAL_DIFFICULTY.NORMAL, manager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.NORMAL, 0).difficulty);
	}

	[Fact]
	public void RowWithNoMissionLeftLogsAndKeepsItsState()
	{
		GameOverScene scene = Play.Scene(s => s.bravoCoins = 50);
		BravoMission mission;
		MissionsMenuRow row = Row(scene, 100, out mission);
		// Filling slots 1 to 3 leaves no BASIC mission for slot 0's replacement.
		for (int slot = 1; slot < 4; slot++)
			scene.missionManager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, slot);
		List<string> log = Play.Log();
		Play.Tap(row.skipButton);
		Play.Seconds(0.5f);
		// The skip asks for a new mission, gets null and logs this message, and the row keeps its
		// old mission and state.
		Assert.Contains("You can not initialize a mission row with a null mission", log);
		Assert.Equal("Run 500 m in one game", row.missionDescriptionText.GetText());
		Assert.True(row.skipButton.collider.enabled);
	}

	[Fact]
	public void ReachingTheTargetUnlocksTheMissionOnce()
	{
		GameOverScene scene = Play.Scene();
		BravoMission mission;
		MissionsMenuRow row = Row(scene, 100, out mission);
		int unlocked = 0;
		mission.MissionUnlockedEvent += m => unlocked++;
		mission.AddProgress(350);
		// 100 + 350 = 450 is still under the 500 m target, so the mission does not unlock.
		Assert.Equal(0, unlocked);
		Assert.False(row.getRewardButton.gameObject.activeSelf);
		mission.AddProgress(50);
		mission.AddProgress(50);
		// Reaching 500 fires MissionUnlockedEvent once, and further progress does not fire it
		// again.
		Assert.Equal(1, unlocked);
		Assert.True(mission.IsCompleted(0));
		// The row shows the reward button as soon as the mission unlocks, with no time stepped.
		Assert.True(row.getRewardButton.gameObject.activeSelf);
	}
}
