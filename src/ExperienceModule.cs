using UnityEngine;

/// <summary>
/// Turns experience into ranks with the level table. Example with 0, 100, 250, 450: 175 gives
/// rank 1.5, and 450 or more the top level 3.
/// </summary>
public class ExperienceModule : MonoBehaviour
{
	public Graph levelsGraph;

	public int topLevel { get { return levelsGraph.levels.Count - 1; } }

	public float maxExperienceToMaxLevel { get { return GetLevelExp(topLevel); } }

	/// <summary>
	/// Levels outside the table read its first or last entry.
	/// </summary>
	public float GetLevelExp(int _level)
	{
		int level = _level < 0 ? 0 : (_level > topLevel ? topLevel : _level);
		return levelsGraph.levels[level].metersForLevel;
	}

	/// <summary>
	/// The level reached plus the share of the way to the next one.
	/// </summary>
	public float GetRank(float _experience)
	{
		for (int level = topLevel; level >= 0; level--)
		{
			float levelExp = GetLevelExp(level);
			if (_experience >= levelExp)
			{
				if (level == topLevel)
					return level;
				return level + (_experience - levelExp) / (GetLevelExp(level + 1) - levelExp);
			}
		}
		return 0;
	}

	public int GetRankNumberRounded(float _experience)
	{
		return (int)GetRank(_experience);
	}
}
