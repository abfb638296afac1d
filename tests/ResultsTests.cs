/*
 * Plays the results screen after a run. It covers the animated counts of cells, coins and
 * distance, the level-up window for each rank crossed, banking the run once, and the retry, quit,
 * share and post buttons. Each test calls GameOver with the run's cells, coins and distance and
 * then steps frames. PlayToEnd acts as the player by closing each level-up window, and it stops
 * one second after gameDataUpdated turns true. Holding the mouse button finishes the counts at
 * once and collects every rank into one window.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class ResultsTests
{
	/// <summary>
	/// A returning player just below rank 1, with 1000 cells, 10 coins and a best of 100 m.
	/// </summary>
	private static GameOverScene Returning()
	{
		return Play.Scene(save => { save.firstTime = false; save.playerExperience = 95; save.batteryCells = 1000; save.bravoCoins = 10; save.bestRecord = 100; });
	}

	/// <summary>
	/// Steps until the run is banked and a second more, closing the level-up window as a player
	/// would; returns the ranks each opening showed.
	/// </summary>
	private static List<string> PlayToEnd(GameOverScene _scene)
	{
		List<string> openings = new List<string>();
		// 600 seconds is an upper bound on the loop. Once the run is banked, end moves to one
		// second later, and the end == 600 check keeps that from happening twice.
		for (float end = 600; Time.time < end;)
		{
			if (_scene.levelUp.gameObject.activeSelf)
			{
				// While the level-up window is open the results panel is hidden, and closing the
				// window brings the panel back.
				Assert.False(_scene.results.gameObject.activeSelf);
				openings.Add(_scene.levelUp.ranksText.GetText());
				Play.Tap(_scene.levelUp.closeButton);
				Assert.True(_scene.results.gameObject.activeSelf);
			}
			Engine.Step(Program.FrameTime);
			if (_scene.gameMode.gameDataUpdated && end == 600)
				end = Time.time + 1;
		}
		return openings;
	}

	[Fact]
	public void GameOverCountsTheRunPausesAtEachRankAndBanksItOnce()
	{
		GameOverScene scene = Returning();
		List<string> credits = new List<string>(), values = new List<string>();
		scene.gameMode.GameOver(300, 40, 1234.5f);
		for (int i = 0; i < 120; i++)
		{
			Engine.Step(Program.FrameTime);
			credits.Add(scene.results.creditsValue.GetText());
			values.Add(scene.results.highScoreValue.GetText());
		}
		// Cells count up from 1000 to 1000 + 300 = 1300 over the frames, and the distance passes
		// through intermediate values such as 150 and 300.
		Assert.Contains("1000", credits);
		Assert.Contains("1300", credits);
		Assert.Contains("150", values);
		Assert.Contains("300", values);
		// Coins are shown as the new total: 10 held plus 40 earned is 50.
		Assert.Equal("50", scene.results.specialCoinsValue.GetText());

		// Crossing ranks 1 to 5 opens the window five times, one rank each.
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, PlayToEnd(scene));
		RunbotSaveGame save = scene.blackboard.saveData;
		Assert.Equal(1300, save.batteryCells);
		Assert.Equal(50, save.bravoCoins);
		// Experience adds the distance: 95 + 1234.5 = 1329.5.
		Assert.Equal(1329.5f, save.playerExperience);
		Assert.Equal(1234.5f, save.bestRecord);
		Assert.Equal("1234.5", scene.results.highScoreValue.GetText());
		Assert.Equal("NEW BEST DISTANCE!", scene.results.highScoreTitle.GetText());
		Assert.Equal(scene.results.highscoresColor, scene.results.scoresBoard.color);
		Assert.Equal("5", scene.results.playerRank.GetText());
		// The posted score is the distance as the whole number 1234.
		Assert.Contains(1234, FB.postedScores);

		Play.Tap(scene.results.retryButton);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(1300, Play.Scene(null, Application.persistentDataPath).blackboard.saveData.batteryCells);
	}

	[Fact]
	public void HoldingTheButtonFinishesEachCountAndRegistersEveryRankCrossedOnce()
	{
		GameOverScene scene = Returning();
		Input.SetMouseButton(0, true);
		scene.gameMode.GameOver(300, 40, 1234.5f);
		Play.Seconds(2.6f);
		Assert.Equal("1300", scene.results.creditsValue.GetText());
		// Holding the button ends each count at once and collects all five ranks into a single
		// opening.
		Assert.Equal(new[] { "1 2 3 4 5" }, PlayToEnd(scene));
		Input.SetMouseButton(0, false);
		// The cells are still banked exactly once: 1000 + 300.
		Assert.Equal(1300, scene.blackboard.saveData.batteryCells);
		List<string> events = FuseAPI.events.ConvertAll(e => e.name);
		Assert.Contains("Battery Cells Count Cancelled", events);
		Assert.Contains("Bravo Coins Count Cancelled", events);
		Assert.Contains("Scores Count Cancelled", events);
	}

	[Fact]
	public void ExitWithPendingRanksOpensTheWindowFirstThenLeaves()
	{
		GameOverScene scene = Returning();
		bool exited = false;
		scene.gameMode.onExitGame += () => exited = true;
		scene.gameMode.GameOver(0, 0, 1234.5f);
		Play.Seconds(2);
		Play.Tap(scene.results.quitButton);
		// Quitting with ranks pending opens the level-up window first and stays in the game scene
		// without raising onExitGame.
		Assert.True(scene.levelUp.gameObject.activeSelf);
		Assert.Equal("1 2 3 4 5", scene.levelUp.ranksText.GetText());
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.False(exited);

		Play.Tap(scene.levelUp.closeButton);
		// With the window closed, the second quit loads the main menu and raises onExitGame, and
		// by then the run is saved.
		Play.Tap(scene.results.quitButton);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(exited);
		Assert.True(scene.gameMode.gameDataUpdated);
		Assert.Equal(1234.5f, scene.blackboard.saveData.bestRecord);
		Assert.Empty(PlayToEnd(scene));
		Play.Seconds(5);
		// The experience bar is hidden within five seconds of leaving.
		Assert.False(scene.results.experienceBar.gameObject.activeSelf);
	}

	[Fact]
	public void FirstTimePlayerSeesTheTutorialHighlightAndNoLevelUpWindow()
	{
		GameOverScene scene = Play.Scene();
		scene.gameMode.GameOver(300, 40, 1234.5f);
		// A first-time player gets no level-up window, but the run is still banked and firstTime
		// is saved as false.
		Assert.Empty(PlayToEnd(scene));
		Assert.True(scene.results.tutorialHighlight.activeSelf);
		Assert.False(scene.results.faceBook.activeSelf);
		Assert.False(scene.results.quitButton.gameObject.activeSelf);
		Assert.Equal(300, scene.blackboard.saveData.batteryCells);
		Assert.False(Play.Scene(null, Application.persistentDataPath).blackboard.firstTime);
	}

	[Fact]
	public void PostedDistanceIsTruncatedToOneDecimal()
	{
		GameOverScene scene = Returning();
		scene.gameMode.GameOver(0, 0, 12.39f);
		// The distance is cut to one decimal, not rounded: 12.39 gives 12.3.
		Assert.Equal("I just ran 12.3 m with my Runbot! Can you beat it?", scene.results.postScores.postMessageSetInCode);
		Play.Tap(scene.results.faceBook.GetComponent<SpriteButton>());
		Assert.Equal(new[] { "I just ran 12.3 m with my Runbot! Can you beat it?" }, FB.feedPosts);
	}

	[Fact]
	public void ScreenSharesReplaysPostsScoresOnLoginAndLightsBoughtMultipliers()
	{
		GameOverScene scene = Returning();
		scene.gameMode.GameOver(10, 0, 50);
		Play.Tap(scene.results.everyPlayButton);
		Assert.Equal(1, Everyplay.SharedInstance.lastRecordingPlays);
		Everyplay.SharedInstance.UploadDidComplete(7);
		List<string> events = FuseAPI.events.ConvertAll(e => e.name);
		// Viewing and then sharing each log a pair of events, in this order.
		Assert.Equal(new[] { "ViewEveryplay", "aaa Everyplay Accessed", "ShareEveryplay", "aaa EveryPlay Video Shared" }, events.FindAll(e => e.Contains("Every")));

		scene.facebook.Login();
		// Logging in posts the best record, 100, because the 50 m run did not beat it.
		Assert.Equal(new List<int> { 100 }, FB.postedScores);
		Assert.NotNull(scene.gameHud.facebookScores.scores);

		Prime31.InAppBilling.SetPaysForTesting(true);
		scene.shop.Purchase(scene.coinDoubler);
		Play.Seconds(0.1f);
		// After the doubler purchase only the batteries multiplier icon is lit.
		Assert.True(scene.results.batteriesMultiplier.icon.activeSelf);
		Assert.False(scene.results.xpMultiplier.icon.activeSelf);
		PlayToEnd(scene);
		// The doubler doubles the run's cells: 1000 + 10 × 2 = 1020.
		Assert.Equal(1020, scene.blackboard.saveData.batteryCells);
	}

	[Fact]
	public void ShareButtonIsHiddenInTheTutorial()
	{
		GameOverScene scene = Returning();
		scene.blackboard.showTutorial = true;
		scene.gameMode.GameOver(0, 0, 50);
		Assert.False(scene.results.everyPlayButton.gameObject.activeSelf);
	}
}
