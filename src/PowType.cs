/// <summary>
/// The power-ups that level rewards upgrade.
/// </summary>
public enum PowType
{
	STRENGTH, COIN_MULTIPLIER, DISTANCE_MULTIPLIER, JETPACK, MAGNETIC, SPEED
}
