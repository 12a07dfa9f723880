/// <summary>
/// A card draw: the cost of one draw and of ten, and the item it is paid with.
/// </summary>
public class RefRandomCard : RefData<RefRandomCard>
{
    public int OneCost;
    public int TenCost;
    public int CostItemID;
}
