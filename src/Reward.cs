/*
 * Unity component holding one reward type, set directly or through its constructor.
 */
using UnityEngine;

public class Reward : MonoBehaviour
{
    public RewardType type;
    public Reward () {}
    public Reward(RewardType rewardType)
    {
        type = rewardType;
    }
}
