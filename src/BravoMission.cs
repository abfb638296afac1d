using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A mission with levels of difficulty, each with its target, skip cost and reward. Play adds
/// progress toward the current level's target; the reward moves the mission to the next level.
/// </summary>
public class BravoMission : ScriptableObject
{
	public enum GLOBAL_DIFFICULTY
	{
		BASIC, NORMAL, ADVANCED
	}

	[System.Serializable]
	public class Reward
	{
		public BravoMissionReward type;
		public int quantity;
	}

	[System.Serializable]
	public class DifficultyLevel
	{
		public float target;
		public int skipCost;
		public Reward reward;
	}

	public delegate void MissionUnlockedHandler(BravoMission _mission);
	public event MissionUnlockedHandler MissionUnlockedEvent;

	public string missionUniqueId;
	/// <summary>
	/// Its text holds [TARGET] where the level's target goes.
	/// </summary>
	public string descriptionKey;
	public GLOBAL_DIFFICULTY difficulty;
	public List<DifficultyLevel> levels = new List<DifficultyLevel>();

	private int currentDifficulty = 1;
	private float progress;
	private float progressBeforePlaying;
	private bool completedInLastGame;

	/// <summary>
	/// 1-based: the first level is 1.
	/// </summary>
	public int GetCurrentDifficulty()
	{
		return currentDifficulty;
	}

	private DifficultyLevel CurrentLevel
	{
		get { return levels[currentDifficulty - 1]; }
	}

	public float GetProgress()
	{
		return Mathf.Clamp01(progress / CurrentLevel.target);
	}

	public float GetProgressBeforePlaying()
	{
		return Mathf.Clamp01(progressBeforePlaying / CurrentLevel.target);
	}

	public bool IsCompletedInLastGame()
	{
		return completedInLastGame;
	}

	/// <summary>
	/// Levels below the current one are done; the current one once its target is reached.
	/// </summary>
	public bool IsCompleted(int _difficultyIndex)
	{
		if (_difficultyIndex < currentDifficulty - 1)
			return true;
		return _difficultyIndex == currentDifficulty - 1 && progress >= CurrentLevel.target;
	}

	public string GetDescription(string _text)
	{
		return GetDescription(_text, currentDifficulty - 1);
	}

	public string GetDescription(string _text, int _difficultyIndex)
	{
		return _text.Replace("[TARGET]", levels[_difficultyIndex].target.ToString());
	}

	public int GetSkipCost()
	{
		return CurrentLevel.skipCost;
	}

	public Reward GetReward()
	{
		return CurrentLevel.reward;
	}

	/// <summary>
	/// A run starts: the progress so far is what the results will animate from.
	/// </summary>
	public void StartPlaying()
	{
		progressBeforePlaying = progress;
		completedInLastGame = false;
	}

	/// <summary>
	/// Progress made in play; reaching the target completes the level and raises MissionUnlockedEvent.
	/// </summary>
	public void AddProgress(float _amount)
	{
		if (IsCompleted(currentDifficulty - 1))
			return;
		progress += _amount;
		if (progress >= CurrentLevel.target)
		{
			completedInLastGame = true;
			if (MissionUnlockedEvent != null)
				MissionUnlockedEvent(this);
		}
	}

	/// <summary>
	/// Pays the current level's reward and moves on to the next level, the last one repeating.
	/// </summary>
	public void ApplyReward()
	{
		Reward reward = GetReward();
		if (currentDifficulty < levels.Count)
			currentDifficulty++;
		progress = progressBeforePlaying = 0;
		completedInLastGame = false;
		reward.type.GiveReward(reward.quantity);
	}
}
