/// <summary>
/// A piece of equipment the player owns: its config id, level and quality, and the card wearing
/// it (cardSid 0: in the bag).
/// </summary>
public class EquipInfo
{
    public long sId;
    public int equipId;
    public int level;
    public int quality;
    public long cardSid;

    public EquipInfo(core.Equip.data _data)
    {
        sId = _data.sId;
        equipId = _data.equipId;
        level = _data.level;
        quality = _data.quality;
        cardSid = _data.cardSid;
    }

    /// <summary>
    /// The predicates name the equipment a list leaves out (true removes it): worn equipment is
    /// never recycled; melting and selling take unlevelled pieces, recasting levelled ones, merging
    /// unlevelled ones below the top quality.
    /// </summary>
    public static bool PredicateMelt(EquipInfo _equip)
    {
        return _equip.cardSid != 0 || _equip.level > 1;
    }

    public static bool PredicateSell(EquipInfo _equip)
    {
        return PredicateMelt(_equip);
    }

    public static bool PredicateRecast(EquipInfo _equip)
    {
        return _equip.cardSid != 0 || _equip.level <= 1;
    }

    public static bool PredicateMerge(EquipInfo _equip)
    {
        return PredicateMelt(_equip) || _equip.quality >= PluginSingleton<GeneralDefine>.Instance.MaxQuality;
    }

    /// <summary>
    /// Lowest quality and level first.
    /// </summary>
    public static int Sort_Recyle_Melt(EquipInfo _a, EquipInfo _b)
    {
        if (_a.quality != _b.quality)
        {
            return _a.quality.CompareTo(_b.quality);
        }
        if (_a.level != _b.level)
        {
            return _a.level.CompareTo(_b.level);
        }
        return _a.equipId.CompareTo(_b.equipId);
    }

    public static int Sort_Recyle_Sell(EquipInfo _a, EquipInfo _b)
    {
        return Sort_Recyle_Melt(_a, _b);
    }
}
