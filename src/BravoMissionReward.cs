using UnityEngine;

/// <summary>
/// What a mission pays; each kind of reward gives the quantity its own way.
/// </summary>
public abstract class BravoMissionReward : ScriptableObject
{
	public abstract void GiveReward(int _quantity);
}
