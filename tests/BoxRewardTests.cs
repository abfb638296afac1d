/*
 * Covers the reward box on the level-up window. It checks which prize the box picks from the
 * player's experience, how giving, equipping and selling change the save, and how power-up steps
 * and money gifts are sized. Open registers a pending rank and opens the window, and one frame
 * step lets the box choose. Closing the window through its button saves the game, so a later
 * Play.Scene with the persistent path reads the result back. Prize types follow experience ranges
 * until experience goes past them, and from there the box draws at random.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class BoxRewardTests
{
	private static GameOverScene Returning(float _experience, System.Action<RunbotSaveGame> _more = null)
	{
		// Every returning player has firstTime off. _more runs last, so it can override any value
		// set before it.
		return Play.Scene(save => { save.firstTime = false; save.playerExperience = _experience; if (_more != null) _more(save); });
	}

	/// <summary>
	/// Opens the level-up window as the results screen does, which wakes the box.
	/// </summary>
	private static RewardType Open(GameOverScene _scene)
	{
		_scene.levelUp.RegisterRankNewUpgradeAvailible(1);
		Assert.True(_scene.levelUp.Open());
		// One frame is needed because the prize is chosen only after the box wakes with the
		// window.
		Engine.Step(Program.FrameTime);
		return _scene.box.rewardGift.type;
	}

	[Fact]
	public void OpeningTheWindowPicksThePrizeAndKeepingItSavesIt()
	{
		GameOverScene scene = Returning(100, save => save.batteryCells = 10);
		Assert.Equal(RewardType.SKIN, Open(scene));
		Assert.Equal("10", scene.levelUp.batteryText.GetText());
		scene.box.GiveReward();
		SkinsManager.ElementDefinition prize = scene.box.elementToUnlock;
		Assert.Contains(prize.name, new[] { "SkinLava", "SkinIce" });
		Assert.Equal(prize.name, scene.box.popUpInfo.elementName.GetText());
		Assert.True(scene.box.popUpInfo.gameObject.activeSelf);
		// Equipping is delayed: the prize becomes the current skin only after about three seconds.
		Play.Seconds(3.2f);
		Assert.Same(prize, SkinsManager.Instance.CurrentSkin);

		scene.blackboard.saveData.batteryCells = 77;
		// Re-equipping refreshes the battery label from the save, so it shows 77 instead of the 10
		// shown on opening.
		scene.box.ControlEquipmentWhenEquip();
		Assert.Equal("77", scene.levelUp.batteryText.GetText());
		Play.Tap(scene.levelUp.closeButton);
		RunbotSaveGame saved = Play.Scene(null, Application.persistentDataPath).blackboard.saveData;
		Assert.Contains(prize.name, saved.customization);
		Assert.Equal(prize.name, saved.equipedSkin.name);
		Assert.Equal(1, saved.skinsGetInBoxReward);
	}

	[Fact]
	public void PrizeIsArmorAtARangesEndTheDesignedOneBelowTheListsLengthAndADrawPastIt()
	{
		GameOverScene scene = Returning(700);
		Assert.Equal(RewardType.ARMOR, Open(scene));
		Play.Tap(scene.levelUp.closeButton);
		scene.blackboard.saveData.playerExperience = 250;
		Assert.Equal(RewardType.MATERIAL, Open(scene));
		Play.Tap(scene.levelUp.closeButton);
		scene.blackboard.saveData.customization.AddRange(new[] { "ArmorKnight", "ArmorNinja" });
		scene.blackboard.saveData.playerExperience = 700;
		// With both armors already in customization there is nothing left to unlock at 700
		// experience, so the prize is NONE.
		Assert.Equal(RewardType.NONE, Open(scene));
		Play.Tap(scene.levelUp.closeButton);

		// Keeping only the first three deterministic rewards and three design levels puts 1000
		// experience past every range. From there each opening draws a type at random from the
		// seeded generator.
		scene.box.deterministicRewards.RemoveRange(3, 7);
		scene.box.levelDataDesign = ScriptableObject.CreateInstance<Graph>();
		scene.box.levelDataDesign.levels.AddRange(scene.levels.levels.GetRange(0, 3));
		scene.blackboard.saveData.playerExperience = 1000;
		Random.InitState(3);
		HashSet<RewardType> drawn = new HashSet<RewardType>();
		for (int i = 0; i < 20; i++)
		{
			drawn.Add(Open(scene));
			Play.Tap(scene.levelUp.closeButton);
		}
		Assert.True(drawn.Count > 1);
		Assert.Subset(new HashSet<RewardType> { RewardType.NONE, RewardType.SKIN, RewardType.MATERIAL, RewardType.SPECIAL_SKIN }, drawn);
		Assert.Same(scene.box.rewardGift, scene.box.GetcurrentReward());
		// Drawing a special skin does not count it; only GiveReward adds to
		// specialSkinsGetInBoxReward.
		Assert.Equal(0, scene.blackboard.saveData.specialSkinsGetInBoxReward);

		while (Open(scene) != RewardType.SPECIAL_SKIN)
			Play.Tap(scene.levelUp.closeButton);
		scene.box.GiveReward();
		Play.Tap(scene.levelUp.closeButton);
		Assert.Equal(1, scene.blackboard.saveData.specialSkinsGetInBoxReward);
		// Opening again at 3200 experience brings the special-skin count back to zero.
		scene.blackboard.saveData.playerExperience = 3200;
		Open(scene);
		Play.Tap(scene.levelUp.closeButton);
		Assert.Equal(0, scene.blackboard.saveData.specialSkinsGetInBoxReward);
	}

	[Fact]
	public void SellingCreditsThePriceAndPutsTheEquippedLookBack()
	{
		GameOverScene scene = Returning(100);
		Open(scene);
		scene.box.GiveReward();
		Play.Seconds(3.2f);
		Assert.NotEqual("DefaultSkin", SkinsManager.Instance.CurrentSkin.name);
		string sold = scene.box.elementToUnlock.name;
		scene.box.ControlEquipmentWhenSell();
		// Selling credits the prize's price: 0 cells plus 300 gives 300.
		Assert.Equal(300, scene.blackboard.saveData.batteryCells);
		Play.Seconds(3.2f);
		// The equipped look is put back after the same delay as equipping, and the sold skin
		// leaves the save.
		Assert.Equal("DefaultSkin", SkinsManager.Instance.CurrentSkin.name);
		Assert.DoesNotContain(sold, scene.blackboard.saveData.customization);
		Assert.Equal("DefaultSkin", scene.blackboard.saveData.equipedSkin.name);
	}

	[Fact]
	public void PowerUpStepsAreSpreadOverTheRangeAndEachLevelAddsItsSteps()
	{
		GameOverScene scene = Returning(0);
		Assert.Equal(RewardType.NONE, Open(scene));
		RunbotSaveGame save = scene.blackboard.saveData;
		// The first opening computes each power-up's incrementValue and clears
		// firstTimePowRewardCalc.
		Assert.False(save.firstTimePowRewardCalc);
		Assert.Equal(3, save.powerUpJetpack.incrementValue);
		Assert.Equal(6, save.powerUpMagnetic.incrementValue);
		Assert.Equal(3, save.powerUpStrength.incrementValue);
		Assert.Equal(0, save.powerUpCoins.incrementValue);

		scene.box.GiveReward();
		scene.box.SetPopUpInfo(scene.box.rewardGift, false);
		Assert.Equal(8, save.powerUpJetpack.currentValue);
		Assert.Equal(5, save.powerUpMagnetic.currentValue);
		Assert.Equal(50, save.batteryCells);
		Play.Tap(scene.levelUp.closeButton);

		save.playerExperience = 450;
		Assert.Equal(RewardType.MONEY, Open(scene));
		scene.box.GiveReward();
		scene.box.SetPopUpInfo(scene.box.rewardGift, false);
		// The MONEY prize at 450 experience adds 200 to the 50 already held, giving 250.
		Assert.Equal(250, save.batteryCells);
		Play.Tap(scene.levelUp.closeButton);

		save.playerExperience = 700;
		scene.box.deterministicRewards[4].powReward.Clear();
		Assert.Equal(RewardType.ARMOR, Open(scene));
		scene.box.GiveReward();
		Play.Tap(scene.levelUp.closeButton);
		save.playerExperience = 1400;
		Open(scene);
		scene.box.GiveReward();
		Assert.Equal(2, save.powerUpCoins.currentValue);
	}

	[Fact]
	public void ArmorIsUnlockedWornAndSetsTheCollisionLimit()
	{
		GameOverScene scene = Returning(700, save => save.powerUpStrength.currentValue = 4);
		Assert.Equal(RewardType.ARMOR, Open(scene));
		scene.box.GiveReward();
		RunbotSaveGame save = scene.blackboard.saveData;
		Assert.Contains("ArmorKnight", save.customization);
		// With strength at 4, the armor sets initLevelPowReward, the player's collision limit and
		// the saved playerLifeCollisions to 4.
		Assert.Equal(4, save.initLevelPowReward);
		Assert.Equal(4, scene.gameMode.runbotPlayer.maxnumberOfCollisionsLeft);
		Assert.Equal(4, save.playerLifeCollisions);
		Assert.Equal(75, save.moneyCardRewardData.initValue);
		Play.Seconds(5.2f);
		Assert.Equal("ArmorKnight", SkinsManager.Instance.CurrentArmor.name);
		// The worn armor is parented under the box's robotCustomize transform.
		Assert.Same(scene.box.robotCustomize, SkinsManager.Instance.CurrentArmor.transform.parent);
		Assert.Equal("ArmorKnight", save.equipedArmor.name);
	}

	[Fact]
	public void MoneyGiftHasAFloorAndScalesWithTheLevel()
	{
		MoneyGift gift = new MoneyGift();
		gift.minQuantity = 0;
		// minQuantity has a floor of 50, so setting 0 reads back 50.
		Assert.Equal(50, gift.minQuantity);
		gift.minQuantity = 80;
		gift.moneyQuantity = 10;
		// moneyQuantity never reads below minQuantity: setting 10 with a minimum of 80 reads 80.
		Assert.Equal(80, gift.moneyQuantity);
		// The level scaling multiplies the amount by the level: 80 × 3 = 240.
		Assert.Equal(240, gift.AdaptMoneyRewardForLevel(3));
	}
}
