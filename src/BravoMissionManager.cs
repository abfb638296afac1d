using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands missions to the mission slots, never the same mission to two slots.
/// </summary>
public class BravoMissionManager : MonoBehaviour
{
	public List<BravoMission> missions = new List<BravoMission>();

	private readonly Dictionary<int, BravoMission> assigned = new Dictionary<int, BravoMission>();

	public static BravoMissionManager Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// A mission of the difficulty that no slot holds, not even this one; null when none is left,
	/// and the slot keeps its mission.
	/// </summary>
	public BravoMission GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY _difficulty, int _slot)
	{
		BravoMission mission = missions.Find(m => m.difficulty == _difficulty && !assigned.ContainsValue(m));
		if (mission != null)
			assigned[_slot] = mission;
		return mission;
	}
}
