/*
 * Checks the save data and its helpers. It covers writing a save and reading it back in a new
 * scene, turning distance into experience and experience into ranks through the level table, and
 * the bank events and spending totals. Play.Scene with Application.persistentDataPath loads the
 * saved game, and without the path the scene starts as a new player.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class SaveTests
{
	[Fact]
	public void SavedGameIsReadBackByTheNextScene()
	{
		GameOverScene scene = Play.Scene();
		Assert.True(scene.blackboard.firstTime);
		RunbotSaveGame save = scene.blackboard.saveData;
		save.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, 120);
		save.SetBankData(RunbotSaveGame.COIN_TYPES.Hard, 7);
		save.playerExperience = 300;
		save.UnlockItem(new SkinsManager.ElementDefinition { name = "SkinLava" }, true);
		scene.blackboard.SaveGame();

		RunbotSaveGame loaded = Play.Scene(null, Application.persistentDataPath).blackboard.saveData;
		Assert.Equal(120, loaded.batteryCells);
		Assert.Equal(7, loaded.bravoCoins);
		Assert.Equal(300, loaded.playerExperience);
		Assert.Contains("SkinLava", loaded.customization);
		// A scene built without the path ignores the save and starts as first-time again.
		Assert.True(Play.Scene().blackboard.firstTime);
	}

	[Fact]
	public void RanksFollowTheLevelTableAndDistanceGivesExperience()
	{
		Blackboard blackboard = Play.Scene().blackboard;
		Assert.Equal(120.5f, RunbotSaveGame.GetExperienceBasedOnGamePoints(120.5f));
		blackboard.saveData.doubleXpPurchased = true;
		// The static helper follows doubleXpPurchased on the scene's save, so buying it doubles
		// the experience: 120.5 × 2 = 241.
		Assert.Equal(241, RunbotSaveGame.GetExperienceBasedOnGamePoints(120.5f));
		ExperienceModule module = blackboard.experienceModule;
		module.levelsGraph = ScriptableObject.CreateInstance<Graph>();
		foreach (float experience in new float[] { 0, 100, 250, 450 })
			module.levelsGraph.levels.Add(new Graph.Level { metersForLevel = experience });

		Assert.Equal(0, module.GetRank(0));
		Assert.Equal(1, module.GetRank(100));
		// Between levels the rank is fractional: 175 lies halfway from 100 to 250, so the rank is
		// 1.5.
		Assert.Equal(1.5f, module.GetRank(175));
		Assert.Equal(1, module.GetRankNumberRounded(175));
		// The rounded rank drops the fraction: 449 is just under the 450 needed for rank 3, so it
		// gives 2.
		Assert.Equal(2, module.GetRankNumberRounded(449));
		Assert.Equal(3, module.GetRank(450));
		// The rank stops at the last level, 3, however much experience is given.
		Assert.Equal(3, module.GetRank(5000));
		Assert.Equal(3, module.topLevel);
		// Asking for a level past the table returns the top level's experience, 450.
		Assert.Equal(450, module.GetLevelExp(10));
		Assert.Equal(450, module.maxExperienceToMaxLevel);
	}

	[Fact]
	public void BankChangesCountSpendingAndTellTheNewTotal()
	{
		RunbotSaveGame save = Play.Scene(s => s.bravoCoins = 10).blackboard.saveData;
		List<string> heard = new List<string>();
		save.onBatteryBankChangedEvent += (total, quantity) => heard.Add("cells " + total + " " + quantity);
		save.onCoinsBankChangedEvent += (total, quantity) => heard.Add("coins " + total + " " + quantity);
		save.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, 120);
		// SetBankData adds the amount, so 10 coins − 5 leaves 5. Each event passes the new total
		// and then the change.
		save.SetBankData(RunbotSaveGame.COIN_TYPES.Hard, -5);
		Assert.Equal(new[] { "cells 120 120", "coins 5 -5" }, heard);
		Assert.Equal(0, save.batteriesSpent);
		// Only negative changes count as spending, so the 120 cells add nothing to batteriesSpent.
		Assert.Equal(5, save.bravoCoinsSpent);
	}
}
