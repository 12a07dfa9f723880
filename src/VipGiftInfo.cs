using System.Collections.Generic;

/// <summary>
/// A VIP welfare gift: its reward id (the VIP level in the last three digits) and its items.
/// </summary>
public class VipGiftInfo
{
    public int rewardID;
    public List<RewardStruct> rwdItemList = new List<RewardStruct>();

    public static int SortByLevel(VipGiftInfo _a, VipGiftInfo _b)
    {
        return (_a.rewardID % 1000).CompareTo(_b.rewardID % 1000);
    }
}
