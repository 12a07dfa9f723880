using System;

/// <summary>
/// A thing and a count: a reward, a cost, a bag row. It is known by its kind (ItemType) and id
/// within that kind (ItemID), and by its RefUniformItem row (UniformID, uniformData) when the
/// table has one. Names come from the language table: a card's own name, anything else
/// "UniformItem_" + its uniform id.
/// </summary>
public class RewardStruct
{
    public PrizeType ItemType;
    public int ItemID;
    public int UniformID;
    public RefUniformItem uniformData;
    public int count;
    public string itemName = string.Empty;
    public int quality;

    public RewardStruct(PrizeType _type, long _itemId, int _count)
    {
        SetThing(_type, (int)_itemId, _count);
    }

    public RewardStruct(RefUniformItem _uniform, int _count)
    {
        SetThing(_uniform.ItemType, _uniform.ItemID, _count);
    }

    public RewardStruct(RefCard _card, int _count)
    {
        SetThing(PrizeType.Card, _card.ID, _count);
    }

    public RewardStruct(EquipInfo _equip, int _count)
    {
        SetThing(PrizeType.PRIZE_EQUIPROOM, _equip.equipId, _count);
    }

    public RewardStruct(GuardianInfo _guardian, int _count)
    {
        SetThing(PrizeType.Guardian, _guardian.data.guardianId, _count);
    }

    public RewardStruct(GuardianChip _chip)
    {
        SetThing(PrizeType.GuardianChip, _chip.guardiaChip.ID, _chip.count);
    }

    private void SetThing(PrizeType _type, int _itemId, int _count)
    {
        ItemType = _type;
        ItemID = _itemId;
        count = _count;
        uniformData = RefUniformItem.GetRef(_type, _itemId);
        UniformID = uniformData != null ? uniformData.ID : 0;
        if (_type == PrizeType.Card)
        {
            RefCard card = RefCard.GetCardData(_itemId);
            itemName = card != null ? card.GetName() : string.Empty;
            quality = card != null && card.StarLevel.Count > 0 ? card.StarLevel[0] : 0;
        }
        else
        {
            itemName = GameMessage.GetLang("UniformItem_" + UniformID);
            RefItem item = _type == PrizeType.Item ? RefItem.GetRefItem(_itemId) : null;
            quality = item != null ? item.Quality : 0;
        }
    }

    /// <summary>
    /// Whether it is a card chip.
    /// </summary>
    public bool IsChip()
    {
        return RefUniformItem.IsChip(ItemType, ItemID);
    }

    /// <summary>
    /// The bag order: by kind, then higher quality first, then id.
    /// </summary>
    public int GetSortNum()
    {
        return (int)ItemType * 1000000 - quality * 100000 + ItemID % 100000;
    }

    /// <summary>
    /// Chips to melt: lowest quality first, then id.
    /// </summary>
    public static int Sort_Recyle_Melt_Chip(RewardStruct _a, RewardStruct _b)
    {
        if (_a.quality != _b.quality)
        {
            return _a.quality.CompareTo(_b.quality);
        }
        return _a.ItemID.CompareTo(_b.ItemID);
    }
}
