/*
 * Holds leaderboard button, ID and texture settings, yet switches its own GameObject off on Awake.
 */
using UnityEngine;

public class BravoGameCenterLeaderboard : MonoBehaviour {
	public SpriteButton openButton;
	public string leaderboardID;
	public Texture2D disabledGameCenter;
	private bool isPlayerAuthenticated;

	private void Awake () {
		// Awake runs before any frame renders, so the object never appears on screen.
		gameObject.SetActive (false);
	}
}
