using UnityEngine;

/// <summary>
/// Whether replays are recorded and shared through Everyplay.
/// </summary>
public class BravoEveryplayManager : MonoBehaviour
{
	public bool enableEveryplay = true;

	public static BravoEveryplayManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}
}
