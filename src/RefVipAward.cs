using System.Collections.Generic;

/// <summary>
/// A VIP gift (ID 2000 + VIP level): the things (RefUniformItem ids) and counts in it.
/// </summary>
public class RefVipAward : RefData<RefVipAward>
{
    public int rewardID;
    public int VipLV;
    public List<int> ItemList = new List<int>();
    public List<int> ItemCountList = new List<int>();

    public static RefVipAward GetVipAward(int id)
    {
        return Find(id);
    }

    /// <summary>
    /// The things of the gift.
    /// </summary>
    public List<RewardStruct> rwdItemList
    {
        get { return RefReward.Things(ItemList, ItemCountList, new List<RewardStruct>()); }
    }
}
