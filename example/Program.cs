using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Plays the host's part for the end of one run: builds the game-over scene as the Android player,
/// ends the run through GameMode and steps frames until the results screen has finished, closing
/// the level-up window whenever it opens. Usage: example &lt;cells&gt; &lt;coins&gt; &lt;meters&gt;
/// </summary>
public static class Program
{
	public const float FrameTime = 0.05f;

	public static int Main(string[] _args)
	{
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		if (_args.Length != 3)
		{
			Console.Error.WriteLine("usage: example <cells> <coins> <meters>");
			return 2;
		}
		int cells = int.Parse(_args[0]);
		int coins = int.Parse(_args[1]);
		float meters = float.Parse(_args[2]);

		Application.platform = RuntimePlatform.Android;
		GameOverScene scene = GameOverScene.Build();
		Engine.Step(FrameTime);
		scene.PlayRun(cells, coins, meters);

		float endTime = float.MaxValue;
		while (Time.time < endTime && Time.time < 600)
		{
			if (scene.levelUp.gameObject.activeSelf)
				InputManager.Tap(scene.levelUp.closeButton, scene.levelUp.closeButton.transform.position);
			Engine.Step(FrameTime);
			if (scene.gameMode.gameDataUpdated && endTime == float.MaxValue)
				endTime = Time.time + 1;
		}

		RunbotSaveGame save = scene.blackboard.saveData;
		Console.WriteLine("Battery cells: " + save.batteryCells);
		Console.WriteLine("Bravo coins: " + save.bravoCoins);
		Console.WriteLine("Experience: " + save.playerExperience);
		Console.WriteLine("Rank: " + scene.blackboard.GetPlayerRank());
		Console.WriteLine("Best record: " + save.bestRecord);
		return 0;
	}
}
