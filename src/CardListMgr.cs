using System;
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The cards the player owns. The card list reply fills cardList; the server then sends each
/// changed card whole (3/2), new cards (3/4), deleted ones (3/3), level changes (3/12), new
/// break-throughs (3/55) and worn runes (8/104). These handlers are registered in Init, before
/// any window registers the same replies, so a window reading a card sees it already changed.
/// The growth requests (star, skills, awakening) get their card back through 3/2.
/// </summary>
public class CardListMgr : PluginSingleton<CardListMgr>
{
    public List<CardInfo> cardList = new List<CardInfo>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 1, S0301_CardList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 2, S0302_CardInfo, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 3, S0303_DelCard, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 4, S0304_AddCard, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 12, S030c_CardLevelChange, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 55, S0337_CardBreak, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(8, 104, S0868_CardRuneList, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 1, S0301_CardList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 2, S0302_CardInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 3, S0303_DelCard);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 4, S0304_AddCard);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 12, S030c_CardLevelChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 55, S0337_CardBreak);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(8, 104, S0868_CardRuneList);
        cardList.Clear();
    }

    #region 请求

    public void Send_RequireCardList()
    {
        Session.session.Send(make_C0301_RequireCardList.Make());
    }

    public void Send_UpgradeCardActiveSkill(long _cardSid)
    {
        Session.session.Send(make_C0310_UpgradeCardActiveSkillLvl.Make(_cardSid));
    }

    /// <summary>
    /// _materials: the sIds of the copies spent.
    /// </summary>
    public void Send_CardStarLevelUp(long _cardSid, List<long> _materials)
    {
        Session.session.Send(make_C0312_CardStarLevelUp.Make(_cardSid, _materials));
    }

    public void Send_UpgradeLeaderSkill(long _cardSid)
    {
        Session.session.Send(make_C0313_UpgradeCardLeaderSkillLvl.Make(_cardSid));
    }

    /// <summary>
    /// _index: the passive slot, from 1.
    /// </summary>
    public void Send_UpgradePassiveSkill(long _cardSid, int _index)
    {
        Session.session.Send(make_C0314_UpgradeCardPassiveSkillLvl.Make(_cardSid, _index));
    }

    public void Send_CardAwake(long _cardSid)
    {
        Session.session.Send(make_C0316_CardAwaken.Make(_cardSid));
    }

    #endregion

    #region 查询

    public CardInfo GetPlayerCardInfo(long _sid)
    {
        return cardList.Find(card => card.sId == _sid);
    }

    /// <summary>
    /// The player's cards of a config id (a new list: callers filter it).
    /// </summary>
    public List<CardInfo> GetRefIDList(int _cardId)
    {
        return cardList.FindAll(card => card.cardData != null && card.cardData.ID == _cardId);
    }

    /// <summary>
    /// The cards that _predicate does not remove, sorted by _comparison when one is given.
    /// </summary>
    public static List<CardInfo> GetCardList(Predicate<CardInfo> _predicate, Comparison<CardInfo> _comparison)
    {
        return FilteredList.Select(PluginSingleton<CardListMgr>.Instance.cardList, _predicate, _comparison);
    }

    /// <summary>
    /// The first card the player got (the guides show it).
    /// </summary>
    public CardInfo GetInitCard()
    {
        CardInfo first = null;
        foreach (CardInfo card in cardList)
        {
            if (first == null || card.sId < first.sId)
            {
                first = card;
            }
        }
        return first;
    }

    /// <summary>
    /// Whether some card has reached the level equipment needs.
    /// </summary>
    public bool CheckHasCardCanWearEquip()
    {
        int needLevel = PluginSingleton<GeneralDefine>.Instance.CardEquipLvLimit;
        return cardList.Exists(card => card.level >= needLevel);
    }

    private int GetCardLimit()
    {
        return RefGeneral.GetIntValue("OwnLimitCard", 0) + PluginSingleton<GameSettingMgr>.Instance.hasBuyCardLimitNum * RefFactor.GetRefFactor("OwnLimitCardAdd").Value;
    }

    /// <summary>
    /// Whether the card places are full; if they are, the buy-more-places prompt opens.
    /// </summary>
    public bool CheckLimitCard()
    {
        if (cardList.Count < GetCardLimit())
        {
            return false;
        }
        DefaultOpen.PopToBuyCardNum();
        return true;
    }

    /// <summary>
    /// "cards/places".
    /// </summary>
    public string CardCountView()
    {
        return cardList.Count + "/" + GetCardLimit();
    }

    #endregion

    #region 回复

    private void S0301_CardList(NetworkPacket _msg)
    {
        S_CardList.data data = _msg.GetPacketData<S_CardList.data>();
        cardList.Clear();
        foreach (core.Card.data cardData in data.cards)
        {
            CardInfo card = new CardInfo();
            card.SetData(cardData);
            cardList.Add(card);
        }
    }

    /// <summary>
    /// A changed card replaces the one the player has, in place (windows hold it).
    /// </summary>
    private void S0302_CardInfo(NetworkPacket _msg)
    {
        S_CardInfo.data data = _msg.GetPacketData<S_CardInfo.data>();
        SetCard(data.card);
    }

    private void S0304_AddCard(NetworkPacket _msg)
    {
        S_AddCard.data data = _msg.GetPacketData<S_AddCard.data>();
        foreach (core.Card.data cardData in data.cards)
        {
            SetCard(cardData);
        }
    }

    private void SetCard(core.Card.data _data)
    {
        CardInfo card = GetPlayerCardInfo(_data.sId);
        if (card == null)
        {
            card = new CardInfo();
            cardList.Add(card);
        }
        card.SetData(_data);
    }

    private void S0303_DelCard(NetworkPacket _msg)
    {
        S_DelCard.data data = _msg.GetPacketData<S_DelCard.data>();
        if (data.success)
        {
            cardList.RemoveAll(card => data.sIds.Contains(card.sId));
        }
    }

    private void S030c_CardLevelChange(NetworkPacket _msg)
    {
        S_CardLevelChange.data data = _msg.GetPacketData<S_CardLevelChange.data>();
        CardInfo card = GetPlayerCardInfo(data.sId);
        if (card != null)
        {
            card.level = data.level;
            card.exp = data.exp;
        }
    }

    private void S0337_CardBreak(NetworkPacket _msg)
    {
        S_CardBreak.data data = _msg.GetPacketData<S_CardBreak.data>();
        if (data.res != core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            return;
        }
        CardInfo card = GetPlayerCardInfo(data.cardBreakInfo.cardSid);
        if (card != null)
        {
            card.SetBreakInfo(data.cardBreakInfo);
            card.breakOrder = data.nextBreakOrder;
        }
    }

    private void S0868_CardRuneList(NetworkPacket _msg)
    {
        S_CardRuneList.data data = _msg.GetPacketData<S_CardRuneList.data>();
        CardInfo card = GetPlayerCardInfo(data.sId);
        if (card != null)
        {
            card.equipRuneId = new List<int>(data.runeIds);
        }
    }

    #endregion
}
