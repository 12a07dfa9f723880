/// <summary>
/// A card draw (ID: the draw type, LotteryMgr: 0 normal, 1 rare, 3 magic, 4 activity, 5–8 the
/// elements): the cost of one draw and of ten, and the thing it is paid with (RefUniformItem id).
/// </summary>
public class RefRandomCard : RefData<RefRandomCard>
{
    public int OneCost;
    public int TenCost;
    public int CostItemID;

    public static RefRandomCard GetRef(int id)
    {
        return Find(id);
    }
}
