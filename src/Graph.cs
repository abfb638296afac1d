using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level table: levels[i].metersForLevel is the experience needed to reach level i.
/// </summary>
public class Graph : ScriptableObject
{
	[System.Serializable]
	public class Level
	{
		public float metersForLevel;
	}

	public List<Level> levels = new List<Level>();
}
