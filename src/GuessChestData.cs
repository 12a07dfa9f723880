using System.Collections.Generic;

/// <summary>
/// A guess-chest draw after an arena fight: the reward the player obtains and the rewards shown in
/// the chests not picked.
/// </summary>
public class GuessChestData
{
    public RewardStruct obtainReward;
    public List<RewardStruct> otherRewards = new List<RewardStruct>();
}
