/// <summary>
/// A row of the recycle lists: what it is, the thing shown, and the id the recycle request names
/// (a card's or an equipment's sId, otherwise the item id).
/// </summary>
public class RecyleItemData
{
    public Recyle_ItemType itemType;
    public RewardStruct reward;
    public long id;

    public RecyleItemData(Recyle_ItemType _itemType, RewardStruct _reward, long _id)
    {
        itemType = _itemType;
        reward = _reward;
        id = _id;
    }
}
