using System.Collections.Generic;

/// <summary>
/// A bag item: its quality, what using it does and the rewards (RefReward ids) it gives.
/// </summary>
public class RefItem : RefData<RefItem>
{
    public int Quality;
    public ItemUseType ItemUseType;
    public List<int> RewardList = new List<int>();

    public static RefItem GetRefItem(int id)
    {
        return Find(id);
    }
}
