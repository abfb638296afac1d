using UnityEngine;

/// <summary>
/// The graphics quality the game runs at. Replays are recorded only above
/// OnlyTouchesAndPowerItemsHighlights.
/// </summary>
public class QualitySettingsConfigurator : MonoBehaviour
{
	public enum QUALITY_SETTING
	{
		OnlyTouchesAndPowerItemsHighlights, AllHighlights
	}

	public QUALITY_SETTING currentQualitySetting = QUALITY_SETTING.AllHighlights;

	public static QualitySettingsConfigurator Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}
}
