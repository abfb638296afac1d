using System.Collections.Generic;

/// <summary>
/// The player's saved data. Blackboard loads it at start and writes it with SaveGame.
/// </summary>
[System.Serializable]
public class RunbotSaveGame
{
	/// <summary>
	/// Soft are the battery cells, Hard the bravo coins.
	/// </summary>
	public enum COIN_TYPES
	{
		Soft, Hard
	}

	public delegate void BankChangedHandler(int _currentBank, int _quantity);
	public event BankChangedHandler onBatteryBankChangedEvent;
	public event BankChangedHandler onCoinsBankChangedEvent;

	public bool firstTime = true;
	public bool adsEnabled = true;

	public int batteryCells;
	public int bravoCoins;
	public int batteriesSpent;
	public int bravoCoinsSpent;
	public int numberOfPurchases;
	public List<string> purchasedItems = new List<string>();
	public bool doubleCoinsPurchased;
	public bool doubleXpPurchased;

	public float playerExperience;
	public float bestRecord;
	public int playerLifeCollisions = 1;

	public List<string> customization = new List<string> { "DefaultSkin", "DefaultArmor" };
	public SkinsManager.ElementDefinition equipedSkin;
	public SkinsManager.ElementDefinition equipedArmor;
	public int skinsGetInBoxReward;
	public int specialSkinsGetInBoxReward;

	public bool firstTimePowRewardCalc = true;
	public int initLevelPowReward;
	public PowerUpData powerUpStrength = new PowerUpData { powType = PowType.STRENGTH, currentValue = 1, maxIncrementValue = 3 };
	public PowerUpData powerUpCoins = new PowerUpData { powType = PowType.COIN_MULTIPLIER, currentValue = 1, maxIncrementValue = 1 };
	public PowerUpData powerUpDistance = new PowerUpData { powType = PowType.DISTANCE_MULTIPLIER, currentValue = 1, maxIncrementValue = 1 };
	public PowerUpData powerUpJetpack = new PowerUpData { powType = PowType.JETPACK, currentValue = 5, maxIncrementValue = 6 };
	public PowerUpData powerUpMagnetic = new PowerUpData { powType = PowType.MAGNETIC, currentValue = 5, maxIncrementValue = 6 };
	public PowerUpData powerUpSpeed = new PowerUpData { powType = PowType.SPEED, currentValue = 5, maxIncrementValue = 6 };
	public MoneyCardRewardData moneyCardRewardData = new MoneyCardRewardData();

	/// <summary>
	/// Adds the quantity to the bank; a negative quantity is spent and counted as such. Listeners
	/// get the new total and the quantity.
	/// </summary>
	public void SetBankData(COIN_TYPES _type, int _quantity)
	{
		if (_type == COIN_TYPES.Soft)
		{
			batteryCells += _quantity;
			if (_quantity < 0)
				batteriesSpent -= _quantity;
			if (onBatteryBankChangedEvent != null)
				onBatteryBankChangedEvent(batteryCells, _quantity);
		}
		else
		{
			bravoCoins += _quantity;
			if (_quantity < 0)
				bravoCoinsSpent -= _quantity;
			if (onCoinsBankChangedEvent != null)
				onCoinsBankChangedEvent(bravoCoins, _quantity);
		}
	}

	public void UnlockItem(SkinsManager.ElementDefinition _element, bool _bodyMode)
	{
		if (!customization.Contains(_element.name))
			customization.Add(_element.name);
	}

	public string GetPlayerType()
	{
		return numberOfPurchases > 0 ? "Payer" : "Non Payer";
	}

	/// <summary>
	/// One point of experience a meter, doubled once the XP doubler is bought.
	/// </summary>
	public static float GetExperienceBasedOnGamePoints(float _meters)
	{
		return Blackboard.Instance.saveData.doubleXpPurchased ? _meters * 2 : _meters;
	}
}
