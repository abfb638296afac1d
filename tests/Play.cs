using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game-over scene over a save folder of its own and steps it as the host does.
/// </summary>
public static class Play
{
	/// <summary>
	/// A new scene on the Android player. Without a folder, a new player in a new folder; a
	/// returning player's save is changed by <paramref name="_save"/> and the scene built again.
	/// </summary>
	public static GameOverScene Scene(Action<RunbotSaveGame> _save = null, string _folder = null, RuntimePlatform _platform = RuntimePlatform.Android)
	{
		Engine.Reset();
		Application.persistentDataPath = _folder ?? Path.Combine(Path.GetTempPath(), "runbot-tests", Guid.NewGuid().ToString("N"));
		Application.platform = _platform;
		GameOverScene scene = GameOverScene.Build();
		if (_save != null)
		{
			_save(scene.blackboard.saveData);
			scene.blackboard.SaveGame();
			scene = GameOverScene.Build();
		}
		Engine.Step(Program.FrameTime);
		return scene;
	}

	public static void Seconds(float _seconds)
	{
		Engine.Steps((int)Math.Round(_seconds / Program.FrameTime), Program.FrameTime);
	}

	public static void Tap(UIControl _control)
	{
		InputManager.Tap(_control, _control.transform.position);
	}

	/// <summary>
	/// Everything logged from now on.
	/// </summary>
	public static List<string> Log()
	{
		List<string> lines = new List<string>();
		Application.logMessageReceived += (text, stack, type) => lines.Add(text);
		return lines;
	}
}
