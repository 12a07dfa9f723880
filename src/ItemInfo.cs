/// <summary>
/// A kind of item in the bag and how many the player has.
/// </summary>
public class ItemInfo
{
    public int itemId;
    public int count;
    public RefItem refItem;

    public ItemInfo(int _itemId, int _count)
    {
        itemId = _itemId;
        count = _count;
        refItem = RefItem.GetRefItem(_itemId);
    }
}
