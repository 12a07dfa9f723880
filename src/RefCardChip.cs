/// <summary>
/// A card chip item: the card it makes.
/// </summary>
public class RefCardChip : RefData<RefCardChip>
{
    public int CardID;

    public static RefCardChip GetRefCardChip(int itemId)
    {
        return Find(itemId);
    }
}
