/// <summary>
/// A power-up's value in the save. incrementValue is what each rewarding level adds, worked out
/// from maxIncrementValue by BoxReward.
/// </summary>
[System.Serializable]
public class PowerUpData
{
	public PowType powType;
	public float currentValue;
	public float incrementValue;
	public float maxIncrementValue;
}
