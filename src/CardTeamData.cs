using System;
using System.Collections.Generic;
using core;

/// <summary>
/// One team of a kind (TeamType): 4 battle places, 3 reserve places with their chosen positions,
/// and the cheer places. Empty places hold null. The team window edits the record* lists; Save
/// sends them, Reset puts back what was last saved or loaded.
/// </summary>
public class CardTeamData
{
    public const int BattleCount = 4;
    public const int ReserveCount = 3;

    public TeamType type;
    public List<CardInfo> recordBattle = new List<CardInfo>();
    public List<CardInfo> recordReserve = new List<CardInfo>();
    public List<CheerCard.data> recordReservePos = new List<CheerCard.data>();
    public List<CardInfo> recordCheer = new List<CardInfo>();

    private List<CardInfo> savedBattle = new List<CardInfo>();
    private List<CardInfo> savedReserve = new List<CardInfo>();
    private List<CardInfo> savedCheer = new List<CardInfo>();
    // The skill of the cheer buff (RefreshCheerBuff).
    public int cheerBuffSkillId;
    private Action onSaved;

    public CardTeamData()
    {
        SetPlaces(recordBattle, BattleCount);
        SetPlaces(recordReserve, ReserveCount);
        SetPlaces(recordCheer, PluginSingleton<GeneralDefine>.Instance.MaxCheerCount);
        for (int i = 0; i < ReserveCount; i++)
        {
            CheerCard.data pos = new CheerCard.data();
            pos.No = i;
            recordReservePos.Add(pos);
        }
        MarkSaved();
    }

    public CardTeamData(TeamType _type) : this()
    {
        type = _type;
    }

    /// <summary>
    /// Another player's team from its card records: the battle places first, then the reserve
    /// ones, in order (a record with sId 0 is an empty place).
    /// </summary>
    public CardTeamData(TeamType _type, List<Card.data> _cards) : this(_type)
    {
        for (int i = 0; i < _cards.Count && i < BattleCount + ReserveCount; i++)
        {
            if (_cards[i].sId == 0)
            {
                continue;
            }
            CardInfo card = new CardInfo();
            card.SetData(_cards[i]);
            if (i < BattleCount)
            {
                recordBattle[i] = card;
            }
            else
            {
                recordReserve[i - BattleCount] = card;
            }
        }
        MarkSaved();
    }

    private static void SetPlaces(List<CardInfo> _list, int _count)
    {
        _list.Clear();
        for (int i = 0; i < _count; i++)
        {
            _list.Add(null);
        }
    }

    /// <summary>
    /// Takes the team the server holds: the cards by sId (cards the player no longer has stay empty).
    /// </summary>
    public void SetData(c2g.S_GetCardTeam.data _data)
    {
        CardListMgr cards = PluginSingleton<CardListMgr>.Instance;
        for (int i = 0; i < BattleCount; i++)
        {
            recordBattle[i] = i < _data.battle.Count ? cards.GetPlayerCardInfo(_data.battle[i]) : null;
        }
        for (int i = 0; i < ReserveCount; i++)
        {
            recordReserve[i] = i < _data.reserve.Count ? cards.GetPlayerCardInfo(_data.reserve[i]) : null;
            recordReservePos[i] = i < _data.reservePos.Count ? _data.reservePos[i] : recordReservePos[i];
        }
        for (int i = 0; i < recordCheer.Count; i++)
        {
            recordCheer[i] = i < _data.cheer.Count ? cards.GetPlayerCardInfo(_data.cheer[i]) : null;
        }
        RefreshCheerBuff();
        MarkSaved();
    }

    private void MarkSaved()
    {
        savedBattle = new List<CardInfo>(recordBattle);
        savedReserve = new List<CardInfo>(recordReserve);
        savedCheer = new List<CardInfo>(recordCheer);
    }

    /// <summary>
    /// Sends the team; _onSaved runs when the server has taken it. _showTip says so on screen.
    /// </summary>
    public void SaveTeamMembers(Action _onSaved, bool _showTip)
    {
        onSaved = () =>
        {
            MarkSaved();
            if (_showTip)
            {
                GameMessage.ShowMessage("SaveTeamSuccess");
            }
            if (_onSaved != null)
            {
                _onSaved();
            }
        };
        Session.session.Send(make_C0309_SaveCardTeam.Make(type, ToSids(recordBattle), ToSids(recordReserve), ToSids(recordCheer), recordReservePos));
    }

    /// <summary>
    /// Called by CardTeamMgr when the save reply for this team arrives.
    /// </summary>
    public void OnSaved(bool _success)
    {
        Action callback = onSaved;
        onSaved = null;
        if (_success && callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Keeps the team as it is now, to be put back by ResetSaveTeam (before a screen edits it for
    /// one fight only, as the hire screen does).
    /// </summary>
    public void LocalSaveTeam()
    {
        MarkSaved();
    }

    /// <summary>
    /// Puts back the team kept last (the edits of a left preparation are dropped).
    /// </summary>
    public void ResetTeamRecord()
    {
        ResetSaveTeam();
    }

    /// <summary>
    /// Drops the unsaved edits.
    /// </summary>
    public void ResetSaveTeam()
    {
        recordBattle = new List<CardInfo>(savedBattle);
        recordReserve = new List<CardInfo>(savedReserve);
        recordCheer = new List<CardInfo>(savedCheer);
        RefreshCheerBuff();
    }

    private static List<long> ToSids(List<CardInfo> _cards)
    {
        List<long> sids = new List<long>();
        foreach (CardInfo card in _cards)
        {
            sids.Add(card != null ? card.sId : 0);
        }
        return sids;
    }

    /// <summary>
    /// The sids of the cards in battle places.
    /// </summary>
    public List<long> GetBattle()
    {
        return ToSids(recordBattle.FindAll(card => card != null));
    }

    /// <summary>
    /// The sids of the cards in reserve places.
    /// </summary>
    public List<long> GetReserve()
    {
        return ToSids(recordReserve.FindAll(card => card != null));
    }

    private List<CardInfo> GetMembers()
    {
        List<CardInfo> members = recordBattle.FindAll(card => card != null);
        members.AddRange(recordReserve.FindAll(card => card != null));
        return members;
    }

    public bool IsExistTeamBySid(long _sid)
    {
        return GetMembers().Exists(card => card.sId == _sid) || recordCheer.Exists(card => card != null && card.sId == _sid);
    }

    public bool IsExistTeamByRefID(int _cardId)
    {
        return GetMembers().Exists(card => card.cardData.ID == _cardId);
    }

    /// <summary>
    /// Whether another card of the same config id is already in the team.
    /// </summary>
    public bool CheckSameMembers(CardInfo _card)
    {
        return _card != null && GetMembers().Exists(card => card.sId != _card.sId && card.cardData.ID == _card.cardData.ID);
    }

    /// <summary>
    /// Whether adding the card would pair it with a fate partner already in the team (a card whose
    /// id is in the other's FateID list).
    /// </summary>
    public bool CheckWillOpenFate(CardInfo _card)
    {
        if (_card == null || IsExistTeamBySid(_card.sId))
        {
            return false;
        }
        return GetMembers().Exists(card => _card.cardData.FateID.Contains(card.cardData.ID) || card.cardData.FateID.Contains(_card.cardData.ID));
    }

    /// <summary>
    /// The hired friend's card in the team, if any.
    /// </summary>
    public FriendMercenaryCard IsExistFriendCard()
    {
        return GetMembers().Find(card => card is FriendMercenaryCard) as FriendMercenaryCard;
    }

    /// <summary>
    /// The guild mercenary in the team, if any.
    /// </summary>
    public MercenaryCard IsExistMercenaryCard()
    {
        return GetMembers().Find(card => card is MercenaryCard) as MercenaryCard;
    }

    /// <summary>
    /// Whether a battle or reserve place the team level has opened is empty.
    /// </summary>
    public bool CheckTeamNotFull()
    {
        PlayerInforMgr player = PluginSingleton<PlayerInforMgr>.Instance;
        return GetBattle().Count < Math.Min(BattleCount, player.GetTotalBattleNumber())
            || GetReserve().Count < Math.Min(ReserveCount, player.GetTotalLittleFriend());
    }

    /// <summary>
    /// The red dots of the hero button: some card of the team can wear a rune, gain a star, rise
    /// in quality or take a red step.
    /// </summary>
    public bool HasRuneToTeam()
    {
        return GetMembers().Exists(card => card.IsCanEquipRune());
    }

    public bool HasCanStarUp()
    {
        return GetMembers().Exists(card => card.IsCanStarUp(false));
    }

    public bool HasCanQualityUp()
    {
        return GetMembers().Exists(card => card.IsCanQualityUp(false));
    }

    public bool HasCanUpRedGrade()
    {
        return GetMembers().Exists(card => card.IsCanRedUpGrade(false));
    }

    /// <summary>
    /// The team's power: the battle and reserve cards' powers.
    /// </summary>
    public int GetTeamPower()
    {
        int power = 0;
        foreach (CardInfo card in GetMembers())
        {
            power += card.GetCardPower(type);
        }
        return power;
    }

    /// <summary>
    /// The bonus the reserve cards give the battle cards: a share (RefGeneral "ReserveAdditionRate")
    /// of their own values.
    /// </summary>
    public float AdditionHP()
    {
        return ReserveShare(card => card.GetBasicHp());
    }

    public float AdditionATK()
    {
        return ReserveShare(card => card.GetBasicAtk());
    }

    public float AdditionDEF()
    {
        return ReserveShare(card => card.GetBasicDef());
    }

    private float ReserveShare(Func<CardInfo, float> _value)
    {
        float rate = RefGeneral.GetFloatValue("ReserveAdditionRate", 0f);
        float sum = 0f;
        foreach (CardInfo card in recordReserve.FindAll(member => member != null))
        {
            sum += _value(card);
        }
        return sum * rate;
    }

    /// <summary>
    /// The stars of the cheer cards, which pick the cheer buff.
    /// </summary>
    public int CheerStarAmount
    {
        get
        {
            int amount = 0;
            foreach (CardInfo card in recordCheer)
            {
                if (card != null)
                {
                    amount += card.starLevel;
                }
            }
            return amount;
        }
    }

    /// <summary>
    /// The cheer buff for the stars of the cheer cards (RefCheerStarBuff): the skill whose buffs the
    /// team's fighters carry through a fight, where the team's buffs count (0: none).
    /// </summary>
    public void RefreshCheerBuff()
    {
        RefCheerStarBuff buff = UseTeamBuff() ? RefCheerStarBuff.GetBuffByAmount(CheerStarAmount) : null;
        cheerBuffSkillId = buff != null ? buff.SkillID : 0;
    }

    /// <summary>
    /// Whether the team's buffs (reserve bonus, cheer buff) count in its fights: the player's own
    /// normal and arena teams.
    /// </summary>
    public bool UseTeamBuff()
    {
        return type == TeamType.Normal || type == TeamType.Arena;
    }

    /// <summary>
    /// What a guardian adds to an attribute of the card it guards (0 for the other cards).
    /// </summary>
    public int GetGuardianAddition(GuardianInfo _guardian, BuffType _buff, long _cardSid)
    {
        if (_guardian == null || _guardian.data == null || _guardian.data.cardSid != _cardSid || !IsExistTeamBySid(_cardSid))
        {
            return 0;
        }
        return (int)_guardian.GetFixedValue(_buff);
    }
}
