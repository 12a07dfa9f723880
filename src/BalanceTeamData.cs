using System;
using System.Collections.Generic;

/// <summary>
/// A balance-arena team: slots 0-3 fight, 4-6 are reserves and 7 is the banned card. The
/// record lists are the copy a team window edits; OnSetTeamData takes them over and
/// SaveTeamMembers sends them. Team power, fate and bonus queries come from CardTeamData.
/// </summary>
public class BalanceTeamData : CardTeamData
{
    public const int BattleCount = 4;
    public const int ReserveCount = 3;
    public const int SlotCount = 8;
    public const int ForbidIndex = 7;

    public List<CardInfo> balanceTeamList = NewSlots();
    public List<CardInfo> recordBalanceTeamList = NewSlots();

    //禁用的卡牌
    public CardInfo forbidCard
    {
        get { return balanceTeamList[ForbidIndex]; }
    }

    public CardInfo recordFordidCard
    {
        get { return recordBalanceTeamList[ForbidIndex]; }
    }

    private Action saveCallback = null;

    private static List<CardInfo> NewSlots()
    {
        return new List<CardInfo>(new CardInfo[SlotCount]);
    }

    /// <summary>
    /// The team as the server holds it; the edit copy starts equal to it.
    /// </summary>
    public void SetBalanceTeam(List<CardInfo> _slots)
    {
        balanceTeamList = NewSlots();
        for (int i = 0; i < SlotCount && i < _slots.Count; ++i)
        {
            balanceTeamList[i] = _slots[i];
        }
        recordBalanceTeamList = new List<CardInfo>(balanceTeamList);
        SyncRecord();
    }

    /// <summary>
    /// Puts a card in a slot of the edit copy (null empties it); a card already placed elsewhere
    /// leaves its old slot.
    /// </summary>
    public void OnSetRecordTeamData(int _index, CardInfo _card)
    {
        if (_card != null)
        {
            for (int i = 0; i < SlotCount; ++i)
            {
                if (recordBalanceTeamList[i] != null && recordBalanceTeamList[i].sId == _card.sId)
                {
                    recordBalanceTeamList[i] = null;
                }
            }
        }
        recordBalanceTeamList[_index] = _card;
        SyncRecord();
    }

    /// <summary>
    /// The edit copy's fight and reserve slots are the team's recordBattle and recordReserve
    /// (empty slots null), which the fight and the team power read.
    /// </summary>
    private void SyncRecord()
    {
        for (int i = 0; i < BattleCount; ++i)
        {
            recordBattle[i] = recordBalanceTeamList[i];
        }
        for (int i = 0; i < ReserveCount; ++i)
        {
            recordReserve[i] = recordBalanceTeamList[BattleCount + i];
        }
    }

    public void OnSetTeamData()
    {
        balanceTeamList = new List<CardInfo>(recordBalanceTeamList);
    }

    /// <summary>
    /// Fight and reserve slots are all filled (the ban slot is not part of the team).
    /// </summary>
    public bool ISFullTeam()
    {
        for (int i = 0; i < BattleCount + ReserveCount; ++i)
        {
            if (balanceTeamList[i] == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// The balance ids of the fight and reserve slots in slot order, 0 for an empty slot.
    /// </summary>
    public List<int> OnGetBalanceCardIDList()
    {
        List<int> ids = new List<int>();
        for (int i = 0; i < BattleCount + ReserveCount; ++i)
        {
            ids.Add(balanceTeamList[i] == null ? 0 : balanceTeamList[i].BalanceArenaTeamfreeId);
        }
        return ids;
    }

    public bool IsExistTeamBySid(long _sid)
    {
        for (int i = 0; i < SlotCount; ++i)
        {
            if (recordBalanceTeamList[i] != null && recordBalanceTeamList[i].sId == _sid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// A card of the same hero (config id) is already in a fight or reserve slot of the edit copy.
    /// </summary>
    public new bool IsExistTeamByRefID(int _refId)
    {
        for (int i = 0; i < BattleCount + ReserveCount; ++i)
        {
            if (recordBalanceTeamList[i] != null && recordBalanceTeamList[i].cardData.ID == _refId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Another card of the same hero is placed: this one can't join too.
    /// </summary>
    public new bool CheckSameMembers(CardInfo _card)
    {
        if (_card == null)
        {
            return false;
        }
        for (int i = 0; i < BattleCount + ReserveCount; ++i)
        {
            CardInfo placed = recordBalanceTeamList[i];
            if (placed != null && placed.sId != _card.sId && placed.cardData.ID == _card.cardData.ID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The hero this team bans can't be chosen for it.
    /// </summary>
    public bool IsCanNotSelect(CardInfo _card)
    {
        return _card != null && recordFordidCard != null && recordFordidCard.cardData.ID == _card.cardData.ID;
    }

    /// <summary>
    /// Takes over the edit copy and sends it as the defence team (with the ban); the callback
    /// runs when the server has stored it. Both callers (save, and close with changes) wait for
    /// that reply the same way.
    /// </summary>
    public void SaveTeamMembers(Action _callback, bool _fromSave)
    {
        OnSetTeamData();
        saveCallback = _callback;
        List<int> ids = OnGetBalanceCardIDList();
        ids.Add(forbidCard == null ? 0 : forbidCard.BalanceArenaTeamfreeId);
        PluginSingleton<BalanceArenaMgr>.Instance.OnC2105_Balance_SetTeam(ids, this);
    }

    public void OnSaved()
    {
        if (saveCallback != null)
        {
            Action callback = saveCallback;
            saveCallback = null;
            callback();
        }
    }
}
