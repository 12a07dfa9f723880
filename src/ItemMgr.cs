using System;
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The bag: items, equipment and their chips, card chips, runes, gems, signets and pet chips, as
/// the server's lists and change notices give them. Counts of a kind of thing (GetItemCount,
/// CheckItemCount) read the currencies from PlayerInforMgr and cards from CardListMgr. A list
/// reply tells the windows with WinMsg ITEM_UPDATE and RefreshItemNumber.
/// </summary>
public class ItemMgr : PluginSingleton<ItemMgr>
{
    public Dictionary<int, ItemInfo> itemList = new Dictionary<int, ItemInfo>();
    private readonly List<EquipInfo> equipList = new List<EquipInfo>();
    private readonly Dictionary<int, int> equipChips = new Dictionary<int, int>();
    private readonly Dictionary<int, int> cardChips = new Dictionary<int, int>();
    private readonly Dictionary<int, int> runes = new Dictionary<int, int>();
    private readonly Dictionary<int, int> signets = new Dictionary<int, int>();
    private readonly Dictionary<int, int> petChips = new Dictionary<int, int>();
    private readonly List<GemInfo> gemList = new List<GemInfo>();

    /// <summary>
    /// How many of a rune make one of the next (the merge list offers runes with at least this many).
    /// </summary>
    private const int RuneMergeCount = 3;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 1, S0801_ItemList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 2, S0802_EquipList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 3, S0803_EquipchipList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 4, S0804_CardchipList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 6, S0806_ItemChange, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 98, S0862_RuneList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(22, 1, S1601_GetSignetInfo, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(22, 2, S1602_GetGemInfo, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(17, 176, S11b0_PetChipList, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 1, S0801_ItemList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 2, S0802_EquipList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 3, S0803_EquipchipList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 4, S0804_CardchipList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 6, S0806_ItemChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 98, S0862_RuneList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(22, 1, S1601_GetSignetInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(22, 2, S1602_GetGemInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(17, 176, S11b0_PetChipList);
        itemList.Clear();
        equipList.Clear();
        equipChips.Clear();
        cardChips.Clear();
        runes.Clear();
        signets.Clear();
        petChips.Clear();
        gemList.Clear();
    }

    #region 请求

    public void Send_RequireItemList()
    {
        Session.session.Send(make_C0801_RequireItemList.Make());
    }

    public void Send_RequireEquipList()
    {
        Session.session.Send(make_C0802_RequireEquipList.Make());
    }

    public void Send_RequireEquipchipList()
    {
        Session.session.Send(make_C0803_RequireEquipchipList.Make());
    }

    public void Send_RequireCardchipList()
    {
        Session.session.Send(make_C0804_RequireCardchipList.Make());
    }

    public void Send_UseItem(int _itemId, int _count)
    {
        Session.session.Send(make_C0805_UseItem.Make(_itemId, _count));
    }

    public void Send_RuneList()
    {
        Session.session.Send(make_C0862_RuneList.Make());
    }

    public void Send_CardQualityUpWithRune(long _cardSid)
    {
        Session.session.Send(make_C0864_CardQualityUpWithRune.Make(_cardSid));
    }

    public void Send_PutonRune(long _cardSid, int _slot)
    {
        Session.session.Send(make_C0863_PutonRune.Make(_cardSid, _slot));
    }

    public void Send_C1601_GetSignetInfo()
    {
        Session.session.Send(make_C1601_GetSignetInfo.Make());
    }

    public void Send_C1602_GetGemInfo()
    {
        Session.session.Send(make_C1602_GetGemInfo.Make());
    }

    public void Send_C11b0_PetChipList()
    {
        Session.session.Send(make_C11b0_PetChipList.Make());
    }

    public void C2201_RedUpgrade_UpGrade(long _cardSid)
    {
        Session.session.Send(make_C2201_RedUpgrade_UpGrade.Make(_cardSid));
    }

    public void C2203_RedUpgrade_FastUpGrade(long _cardSid)
    {
        Session.session.Send(make_C2203_RedUpgrade_FastUpGrade.Make(_cardSid));
    }

    public void C2204_RedUpgrade_BeginUpGrade(long _cardSid)
    {
        Session.session.Send(make_C2204_RedUpgrade_BeginUpGrade.Make(_cardSid));
    }

    #endregion

    #region 查询

    /// <summary>
    /// How many of an item the bag holds.
    /// </summary>
    public int GetItemCount(int _itemId)
    {
        ItemInfo info;
        return itemList.TryGetValue(_itemId, out info) ? info.count : 0;
    }

    public int GetRuneCount(int _runeId)
    {
        return CountOf(runes, _runeId);
    }

    /// <summary>
    /// How many the player has of a thing of any kind: currencies, items, chips, runes, cards.
    /// </summary>
    public static int GetItemCount(PrizeType _type, long _itemId)
    {
        ItemMgr mgr = PluginSingleton<ItemMgr>.Instance;
        PlayerInfo player = PluginSingleton<PlayerInforMgr>.Instance.playerInfo;
        int id = (int)_itemId;
        switch (_type)
        {
            case PrizeType.Gold:
                return player.money;
            case PrizeType.Crystal:
                return player.crystal;
            case PrizeType.ACTION:
                return player.activity;
            case PrizeType.SkillPoint:
                return player.skillPoint;
            case PrizeType.PRIZE_RUNE:
                return CountOf(mgr.runes, id);
            case PrizeType.PRIZE_EQUIPROOM:
                return mgr.equipList.FindAll(equip => equip.equipId == id).Count;
            case PrizeType.Card:
                return PluginSingleton<CardListMgr>.Instance.GetRefIDList(id).Count;
            default:
                if (RefCardChip.GetRefCardChip(id) != null)
                {
                    return CountOf(mgr.cardChips, id);
                }
                return mgr.GetItemCount(id);
        }
    }

    /// <summary>
    /// How many the player has of what a reward row gives (the item sources window shows it).
    /// </summary>
    public static int GetConsumeCount(PrizeType _type, int _itemId)
    {
        return GetItemCount(_type, _itemId);
    }

    /// <summary>
    /// Whether the player has _count of the thing; if not and _showTip, says it is short. _extra is
    /// a count already set aside (it must be had as well).
    /// </summary>
    public static bool CheckItemCount(PrizeType _type, int _count, long _itemId = 0, bool _showTip = true, int _extra = 0)
    {
        if (_type == PrizeType.Gold || _type == PrizeType.Crystal || _type == PrizeType.ACTION || _type == PrizeType.SkillPoint)
        {
            return PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(_type, _count + _extra, _showTip);
        }
        if (GetItemCount(_type, _itemId) >= _count + _extra)
        {
            return true;
        }
        if (_showTip)
        {
            GameMessage.ShowMessage("ItemNotEnough");
        }
        return false;
    }

    /// <summary>
    /// The equipment that _predicate does not remove, sorted by _comparison when one is given.
    /// </summary>
    public static List<EquipInfo> GetEquipList(Predicate<EquipInfo> _predicate, Comparison<EquipInfo> _comparison)
    {
        return FilteredList.Select(PluginSingleton<ItemMgr>.Instance.equipList, _predicate, _comparison);
    }

    /// <summary>
    /// The equipment a card wears.
    /// </summary>
    public List<EquipInfo> GetHeroEquip(long _cardSid)
    {
        return equipList.FindAll(equip => equip.cardSid == _cardSid);
    }

    public GemInfo GetGemInfo(long _gemSid)
    {
        return gemList.Find(gem => gem.gemSid == _gemSid);
    }

    /// <summary>
    /// A rune and how many of it the bag holds.
    /// </summary>
    public RewardStruct GetRuneInfo(int _runeId)
    {
        return new RewardStruct(PrizeType.PRIZE_RUNE, _runeId, GetRuneCount(_runeId));
    }

    public List<RewardStruct> GetCardChipList()
    {
        return ToRewards(cardChips, PrizeType.Item);
    }

    public List<RewardStruct> GetEquipChipList()
    {
        return ToRewards(equipChips, PrizeType.Item);
    }

    /// <summary>
    /// The runes there are enough of to merge.
    /// </summary>
    public List<RewardStruct> GetCanMergeRuneList()
    {
        List<RewardStruct> list = ToRewards(runes, PrizeType.PRIZE_RUNE);
        list.RemoveAll(rune => rune.count < RuneMergeCount);
        return list;
    }

    /// <summary>
    /// The red dot of the bag: how many kinds of rune can be merged.
    /// </summary>
    public int GetBagCanMerge()
    {
        return GetCanMergeRuneList().Count;
    }

    /// <summary>
    /// The red dot of the equipment: worn pieces below the equipment level limit.
    /// </summary>
    public int GetRefineCnt()
    {
        return equipList.FindAll(equip => equip.cardSid != 0 && equip.level < PluginSingleton<GeneralDefine>.Instance.CardEquipLvLimit).Count;
    }

    /// <summary>
    /// The universal cards (items that stand for any card of a star level) the bag holds.
    /// </summary>
    public int GetUniversalCount(int _star)
    {
        return GetItemCount(GetUniversalItemId(_star));
    }

    public string GetUniversalName(int _star)
    {
        return GameMessage.GetLang("UniformItem_" + GetUniversalItemId(_star));
    }

    private static int GetUniversalItemId(int _star)
    {
        return RefGeneral.GetIntValue("UniversalCardItem_" + _star, 0);
    }

    /// <summary>
    /// Whether the equipment bag is full; if it is, the buy-more-places prompt opens.
    /// </summary>
    public bool CheckEquipLimit(bool _showTip = true)
    {
        int limit = RefGeneral.GetIntValue("OwnLimitEquip", 0) + PluginSingleton<GameSettingMgr>.Instance.hasBuyEquipLimitNum * RefFactor.GetRefFactor("OwnLimitEquipAdd").Value;
        if (equipList.Count < limit)
        {
            return false;
        }
        if (_showTip)
        {
            DefaultOpen.PopToBuyEquipNum();
        }
        return true;
    }

    public bool CheckLimitGem()
    {
        int limit = RefGeneral.GetIntValue("OwnLimitGem", 0) + PluginSingleton<GameSettingMgr>.Instance.hasBuyGemLimitNum * RefFactor.GetRefFactor("OwnLimitGemAdd").Value;
        if (gemList.Count < limit)
        {
            return false;
        }
        DefaultOpen.PopToBuyGemNum();
        return true;
    }

    private static int CountOf(Dictionary<int, int> _counts, int _id)
    {
        int count;
        return _counts.TryGetValue(_id, out count) ? count : 0;
    }

    private static List<RewardStruct> ToRewards(Dictionary<int, int> _counts, PrizeType _type)
    {
        List<RewardStruct> list = new List<RewardStruct>();
        foreach (KeyValuePair<int, int> pair in _counts)
        {
            list.Add(new RewardStruct(_type, pair.Key, pair.Value));
        }
        return list;
    }

    #endregion

    #region 回复

    private void S0801_ItemList(NetworkPacket _msg)
    {
        S_ItemList.data data = _msg.GetPacketData<S_ItemList.data>();
        itemList.Clear();
        foreach (core.UniformItem.data item in data.items)
        {
            itemList[item.itemID] = new ItemInfo(item.itemID, item.count);
        }
        TellItemChanged();
    }

    /// <summary>
    /// New counts of some items (a count of 0 takes the item out of the bag).
    /// </summary>
    private void S0806_ItemChange(NetworkPacket _msg)
    {
        S_ItemChange.data data = _msg.GetPacketData<S_ItemChange.data>();
        foreach (core.UniformItem.data item in data.items)
        {
            if (item.count > 0)
            {
                itemList[item.itemID] = new ItemInfo(item.itemID, item.count);
            }
            else
            {
                itemList.Remove(item.itemID);
            }
        }
        TellItemChanged();
    }

    private void S0802_EquipList(NetworkPacket _msg)
    {
        S_EquipList.data data = _msg.GetPacketData<S_EquipList.data>();
        equipList.Clear();
        foreach (core.Equip.data equip in data.equips)
        {
            equipList.Add(new EquipInfo(equip));
        }
        TellItemChanged();
    }

    private void S0803_EquipchipList(NetworkPacket _msg)
    {
        SetCounts(equipChips, _msg.GetPacketData<S_EquipchipList.data>().items);
    }

    private void S0804_CardchipList(NetworkPacket _msg)
    {
        SetCounts(cardChips, _msg.GetPacketData<S_CardchipList.data>().items);
    }

    private void S0862_RuneList(NetworkPacket _msg)
    {
        SetCounts(runes, _msg.GetPacketData<S_RuneList.data>().items);
    }

    private void S1601_GetSignetInfo(NetworkPacket _msg)
    {
        SetCounts(signets, _msg.GetPacketData<S_GetSignetInfo.data>().items);
    }

    private void S11b0_PetChipList(NetworkPacket _msg)
    {
        SetCounts(petChips, _msg.GetPacketData<S_PetChipList.data>().items);
    }

    private void S1602_GetGemInfo(NetworkPacket _msg)
    {
        S_GetGemInfo.data data = _msg.GetPacketData<S_GetGemInfo.data>();
        gemList.Clear();
        foreach (core.Gem.data gem in data.gems)
        {
            gemList.Add(new GemInfo(gem));
        }
        TellItemChanged();
    }

    private void SetCounts(Dictionary<int, int> _counts, List<core.UniformItem.data> _items)
    {
        _counts.Clear();
        foreach (core.UniformItem.data item in _items)
        {
            _counts[item.itemID] = item.count;
        }
        TellItemChanged();
    }

    private void TellItemChanged()
    {
        WinMsg.SendMsg(WinMsgType.ITEM_UPDATE);
        WinMsg.SendMsg(WinMsgType.RefreshItemNumber);
    }

    #endregion
}
