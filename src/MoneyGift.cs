/// <summary>
/// Holds a coin amount that setting never lets fall below a minimum, which itself floors at 50, and
/// scales that minimum by level: with minimum 50, level 3 yields 150.
/// </summary>
public class MoneyGift
{
    private int _moneyQuantity;
    private int _minQuantity = 50;

    public int moneyQuantity
    {
        get
        {
            return _moneyQuantity;
        }
        set
        {            
            _moneyQuantity = (value >= _minQuantity) ? value : _minQuantity;
        }
    }

    public int minQuantity
    {
        get
        {
            return _minQuantity;
        }
        set
        {
            _minQuantity = value > 0?value:50;
        }
    }    

    public int AdaptMoneyRewardForLevel(int currentLevel)
    {
        return currentLevel * _minQuantity;
    }
}
