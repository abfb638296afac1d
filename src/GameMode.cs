using UnityEngine;

/// <summary>
/// Ends a run: keeps what the run earned and what the player had before it, opens the results
/// screen and banks the run once.
/// </summary>
public class GameMode : MonoBehaviour
{
	/// <summary>
	/// Old is the bank the run started from, Run what the run collected.
	/// </summary>
	public enum COIN_TYPE
	{
		Old, Run
	}

	public delegate void ExitGameHandler();
	public event ExitGameHandler onExitGame;

	public RunbotPlayer runbotPlayer;

	private int oldPowerItems;
	private int oldBravoCoins;
	private float oldExperience;
	private int runPowerItems;
	private int runBravoCoins;
	private float distance;

	public static GameMode Instance { get; private set; }

	/// <summary>
	/// True once this run's data has been banked.
	/// </summary>
	public bool gameDataUpdated { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The run's experience goes into the save at once; cells, coins and the best record are
	/// banked by UpdateGameDataOnlyOnce when the results screen ends.
	/// </summary>
	public void GameOver(int _energyCells, int _bravoCoins, float _meters)
	{
		RunbotSaveGame save = Blackboard.Instance.saveData;
		runPowerItems = _energyCells;
		runBravoCoins = _bravoCoins;
		distance = _meters;
		oldPowerItems = save.batteryCells;
		oldBravoCoins = save.bravoCoins;
		oldExperience = save.playerExperience;
		gameDataUpdated = false;

		ExperienceModule experience = Blackboard.Instance.experienceModule;
		save.playerExperience = Mathf.Clamp(oldExperience + RunbotSaveGame.GetExperienceBasedOnGamePoints(_meters), 0, experience.maxExperienceToMaxLevel);

		GameHud.Instance.scoresGameOverHud.Open(_energyCells, _bravoCoins, _meters);
	}

	public int GetPowerItems(COIN_TYPE _type)
	{
		return _type == COIN_TYPE.Old ? oldPowerItems : runPowerItems;
	}

	public int GetBravoCoins(COIN_TYPE _type)
	{
		return _type == COIN_TYPE.Old ? oldBravoCoins : runBravoCoins;
	}

	public float GetOldExperience()
	{
		return oldExperience;
	}

	public float GetDistance()
	{
		return distance;
	}

	public void UpdateGameDataOnlyOnce(bool _save)
	{
		if (gameDataUpdated)
			return;
		gameDataUpdated = true;

		RunbotSaveGame save = Blackboard.Instance.saveData;
		save.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, save.doubleCoinsPurchased ? runPowerItems * 2 : runPowerItems);
		save.SetBankData(RunbotSaveGame.COIN_TYPES.Hard, runBravoCoins);
		if (distance > save.bestRecord)
			save.bestRecord = distance;
		save.firstTime = false;

		if (_save)
			Blackboard.Instance.SaveGame();
	}

	public void Retry(bool _updateData)
	{
		if (_updateData)
			UpdateGameDataOnlyOnce(true);
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void ExitGame(string _level, bool _updateData)
	{
		if (_updateData)
			UpdateGameDataOnlyOnce(true);
		if (onExitGame != null)
			onExitGame();
		Application.LoadLevel(_level);
	}
}
