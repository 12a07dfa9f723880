using System.Collections.Generic;

/// <summary>
/// The daily check-in rewards of a month (ID = month, 1-12): one reward (RefReward id) a day.
/// </summary>
public class RefSignInInfo : RefData<RefSignInInfo>
{
    public List<int> RewardList = new List<int>();

    public static RefSignInInfo GetRef(int month)
    {
        return Find(month);
    }
}
