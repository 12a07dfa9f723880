using System.Collections.Generic;

/// <summary>
/// Anything a reward or a cost can be (gold, crystal, an item, a card, a rune …), found by its
/// own id or by its kind (ItemType) and the id within that kind (ItemID): its
/// icon and the places it can be got (RefProduce ids).
/// </summary>
public class RefUniformItem : RefData<RefUniformItem>
{
    public PrizeType ItemType;
    public int ItemID;
    public string IconID;
    public List<int> ProduceIdList = new List<int>();

    public static RefUniformItem GetRef(int id)
    {
        return Find(id);
    }

    public static RefUniformItem GetRef(PrizeType type, int itemId)
    {
        return Rows.Find(row => row.ItemType == type && row.ItemID == itemId);
    }

    public static string GetItemIconID(PrizeType type, int itemId)
    {
        RefUniformItem item = GetRef(type, itemId);
        return item != null ? item.IconID : string.Empty;
    }

    /// <summary>
    /// Whether the thing is a card chip (an item that RefCardChip names).
    /// </summary>
    public static bool IsChip(PrizeType type, int itemId)
    {
        RefUniformItem item = GetRef(type, itemId);
        return item != null && RefCardChip.GetRefCardChip(item.ItemID) != null;
    }

    /// <summary>
    /// The name of an attribute ("Attribute_" + its name, of the language table).
    /// </summary>
    public static string GetAttributeName(BuffType attribute)
    {
        return GameMessage.GetLang("Attribute_" + attribute);
    }
}
