using System.Collections.Generic;

/// <summary>
/// A reward: the things (RefUniformItem ids) and how many of each. The reward lists built here
/// leave out what the uniform table has no row for.
/// </summary>
public class RefReward : RefData<RefReward>
{
    public List<int> ItemList = new List<int>();
    public List<int> ItemCountList = new List<int>();

    public static RefReward GetReward(int id)
    {
        return Find(id);
    }

    /// <summary>
    /// The things of a reward, added to list (a new list when null).
    /// </summary>
    public static List<RewardStruct> GetRewardList(int rewardId, List<RewardStruct> list = null)
    {
        return GetRewardList(Find(rewardId), list);
    }

    public static List<RewardStruct> GetRewardList(RefReward reward, List<RewardStruct> list = null)
    {
        list = list ?? new List<RewardStruct>();
        return reward == null ? list : Things(reward.ItemList, reward.ItemCountList, list);
    }

    /// <summary>
    /// The prizes of a reply, by kind and id.
    /// </summary>
    public static List<RewardStruct> GetRewardList(List<core.FightPrize.data> prizes)
    {
        List<RewardStruct> list = new List<RewardStruct>();
        foreach (core.FightPrize.data prize in prizes)
        {
            Add(list, RefUniformItem.GetRef((PrizeType)prize.prizeType, prize.prizeID), prize.amount);
        }
        return list;
    }

    /// <summary>
    /// The prizes of a reply, by uniform id.
    /// </summary>
    public static List<RewardStruct> GetRewardList(List<core.PrizeItem.data> prizes)
    {
        List<RewardStruct> list = new List<RewardStruct>();
        foreach (core.PrizeItem.data prize in prizes)
        {
            Add(list, RefUniformItem.GetRef(prize.uniformId), prize.number);
        }
        return list;
    }

    /// <summary>
    /// The things (RefUniformItem ids) with their counts, added to list.
    /// </summary>
    internal static List<RewardStruct> Things(List<int> items, List<int> counts, List<RewardStruct> list)
    {
        for (int i = 0; i < items.Count && i < counts.Count; i++)
        {
            Add(list, RefUniformItem.GetRef(items[i]), counts[i]);
        }
        return list;
    }

    private static void Add(List<RewardStruct> list, RefUniformItem item, int count)
    {
        if (item != null)
        {
            list.Add(new RewardStruct(item, count));
        }
    }
}
