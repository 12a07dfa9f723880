using System.Collections.Generic;

/// <summary>
/// The rewards of a rank range of an activity ranking (beginRank to endRank). The range -1 to -1
/// is for players outside the ranking who reached the score limit.
/// </summary>
public class RankRewardInfo
{
    public int beginRank;
    public int endRank;
    public List<RewardStruct> rewardList = new List<RewardStruct>();

    /// <summary>
    /// A range whose rewards are a config reward (RefReward id).
    /// </summary>
    public void SetData(int _prizeId, int _beginRank, int _endRank)
    {
        beginRank = _beginRank;
        endRank = _endRank;
        rewardList = RefReward.GetRewardList(_prizeId);
    }
}
