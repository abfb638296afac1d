/// <summary>
/// Range of the money card's reward, raised each time an armor is won.
/// </summary>
[System.Serializable]
public class MoneyCardRewardData
{
	public int initValue = 50;
	public int incrementValue = 25;
	public int maxValue = 150;
	public int maxIncrementValue = 50;
}
