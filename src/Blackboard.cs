using UnityEngine;
using System.IO;
using System.Text.Json;

/// <summary>
/// Holds the player's save and experience module for every script, and starts the analytics
/// session and the ads banner.
/// </summary>
public class Blackboard : MonoBehaviour
{
	private static Blackboard instance;
	private static readonly JsonSerializerOptions saveFormat = new JsonSerializerOptions { IncludeFields = true };

	public int levelForNormalMissions = 3;
	public int levelForAdvancedMissions = 6;
	public bool showTutorial;
	public bool hardcodeDifficultyEnabled;

	[HideInInspector] public RunbotSaveGame saveData;
	[HideInInspector] public ExperienceModule experienceModule;
	/// <summary>
	/// True for this session when the save had no run banked yet.
	/// </summary>
	[HideInInspector] public bool firstTime;

	public static Blackboard Instance { get { return instance; } }

	public bool adsEnabled { get { return saveData.adsEnabled; } }

	private static string SavePath
	{
		get { return Path.Combine(Application.persistentDataPath, "RunbotSaveGame.json"); }
	}

	void Awake()
	{
		instance = this;
		experienceModule = GetComponent<ExperienceModule>();
		saveData = File.Exists(SavePath) ? JsonSerializer.Deserialize<RunbotSaveGame>(File.ReadAllText(SavePath), saveFormat) : new RunbotSaveGame();
		firstTime = saveData.firstTime;
	}

	void Start()
	{
		BravoAnalytics.Instance.StartSession();
		if (adsEnabled)
		{
			GAdsLibManager.LoadAndroidAdsConfig();
			GAdsLibManager.StartServingAds();
		}
	}

	public void SaveGame()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(SavePath, JsonSerializer.Serialize(saveData, saveFormat));
	}

	public int GetPlayerRank()
	{
		return experienceModule.GetRankNumberRounded(saveData.playerExperience);
	}

	/// <summary>
	/// Ads stay off for good: the save keeps it.
	/// </summary>
	public void RemoveAds()
	{
		saveData.adsEnabled = false;
		SaveGame();
		GAdsLibManager.StopServingAds();
	}
}
