/// <summary>
/// What the level-up box gives. NONE stands for plain coins in the random draw.
/// </summary>
public enum RewardType
{
	NONE, MONEY, ARMOR, SKIN, MATERIAL, SPECIAL_SKIN
}
