using System.Collections.Generic;

/// <summary>
/// What raising a hallow node of cost group CostID to Level takes: the things (RefUniformItem
/// ids) and counts.
/// </summary>
public class RefHallowNodeUp : RefData<RefHallowNodeUp>
{
    public int CostID;
    public int Level;
    public List<int> ItemList = new List<int>();
    public List<int> ItemCountList = new List<int>();

    public static RefHallowNodeUp GetRef(int costId, int level)
    {
        return Rows.Find(row => row.CostID == costId && row.Level == level);
    }

    /// <summary>
    /// Adds what raising a node of cost group costId from level to level + 1 takes to costs, by
    /// RefUniformItem id.
    /// </summary>
    public static void CalcuCostItems(int costId, int level, Dictionary<int, RewardStruct> costs)
    {
        RefHallowNodeUp up = GetRef(costId, level + 1);
        if (up == null)
        {
            return;
        }
        foreach (RewardStruct item in up.GetItemList())
        {
            RewardStruct sum;
            if (costs.TryGetValue(item.UniformID, out sum))
            {
                sum.count += item.count;
            }
            else
            {
                costs.Add(item.UniformID, item);
            }
        }
    }

    public List<RewardStruct> GetItemList()
    {
        return RefReward.Things(ItemList, ItemCountList, new List<RewardStruct>());
    }
}
