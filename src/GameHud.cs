using UnityEngine;

/// <summary>
/// The in-game HUD's windows that other scripts open.
/// </summary>
public class GameHud : MonoBehaviour
{
	public GameOverLevelUpCanvas rankReatchedUpgradeAvailible;
	public FacebookScores facebookScores;
	public ScoresGameOverHudOld scoresGameOverHud;

	public static GameHud Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}
}
