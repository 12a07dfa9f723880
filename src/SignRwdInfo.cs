using System.Collections.Generic;

/// <summary>
/// A month's daily check-in rewards: the rewards of each day, in order.
/// </summary>
public class SignRwdInfo
{
    public int month;
    public List<List<RewardStruct>> dayRewards = new List<List<RewardStruct>>();
}
