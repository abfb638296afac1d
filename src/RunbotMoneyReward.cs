/// <summary>
/// A mission reward paid into the battery cells or bravo coins bank.
/// </summary>
public class RunbotMoneyReward : BravoMissionReward
{
	public RunbotSaveGame.COIN_TYPES coinType;

	public override void GiveReward(int _quantity)
	{
		Blackboard.Instance.saveData.SetBankData(coinType, _quantity);
	}
}
