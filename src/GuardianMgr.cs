using System;
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The player's guardians (24/1): each guardian with the card it guards, the guardian in battle,
/// the one shown (curGuardianInfo) and the guardian chips. The reply is told with WinMsg
/// GUARDIAN_UPDATE.
/// </summary>
public class GuardianMgr : PluginSingleton<GuardianMgr>
{
    public GuardianInfo battleGuardianInfo = new GuardianInfo();
    public GuardianInfo curGuardianInfo = new GuardianInfo();
    private readonly List<GuardianInfo> guardians = new List<GuardianInfo>();
    private readonly List<GuardianChip> chips = new List<GuardianChip>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(24, 1, S1801_QueryGuardianInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(24, 1, S1801_QueryGuardianInfo);
        ClearCached();
    }

    /// <summary>
    /// Forgets the guardians (a new login asks again).
    /// </summary>
    public void ClearCached()
    {
        guardians.Clear();
        chips.Clear();
        battleGuardianInfo = new GuardianInfo();
        curGuardianInfo = new GuardianInfo();
    }

    public void Send_QueryGuardianInfo()
    {
        Session.session.Send(make_C1801_QueryGuardianInfo.Make());
    }

    public static List<GuardianInfo> GetGuardianList(Predicate<GuardianInfo> _predicate, Comparison<GuardianInfo> _comparison)
    {
        return FilteredList.Select(PluginSingleton<GuardianMgr>.Instance.guardians, _predicate, _comparison);
    }

    public List<GuardianChip> GetGuardianChipList(Predicate<GuardianChip> _predicate, Comparison<GuardianChip> _comparison)
    {
        return FilteredList.Select(chips, _predicate, _comparison);
    }

    public GuardianInfo GetGuardianInfoByCardSid(long _cardSid)
    {
        return guardians.Find(info => info.data.cardSid == _cardSid);
    }

    /// <summary>
    /// Whether some guardian guards no card.
    /// </summary>
    public bool IsGuardianFree()
    {
        return guardians.Exists(info => info.data.cardSid == 0);
    }

    /// <summary>
    /// Whether the guardian shown has the experience for its next level (and has one).
    /// </summary>
    public bool IsGuardianCanUpDate()
    {
        if (curGuardianInfo.data == null || curGuardianInfo.guardianLevel == null)
        {
            return false;
        }
        return RefGuardianLevel.GetRef(curGuardianInfo.data.guardianId, curGuardianInfo.data.level + 1) != null
            && curGuardianInfo.data.exp >= curGuardianInfo.guardianLevel.UpExp;
    }

    /// <summary>
    /// Whether there are enough chips of a guardian the player lacks to make it.
    /// </summary>
    public bool IsGuardianChipReadyCompand()
    {
        return chips.Exists(chip => chip.count >= chip.guardiaChip.ChipCount
            && !guardians.Exists(info => info.data.guardianId == chip.guardiaChip.ID));
    }

    private void S1801_QueryGuardianInfo(NetworkPacket _msg)
    {
        S_QueryGuardianInfo.data data = _msg.GetPacketData<S_QueryGuardianInfo.data>();
        int teamLevel = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel;
        guardians.Clear();
        foreach (GuardianInfo.Data record in data.guardians)
        {
            GuardianInfo info = new GuardianInfo();
            info.SetData(record, teamLevel);
            guardians.Add(info);
            if (record.sid == data.battleSid)
            {
                battleGuardianInfo = info;
            }
            if (record.sid == data.curSid)
            {
                curGuardianInfo = info;
            }
        }
        chips.Clear();
        foreach (core.UniformItem.data chip in data.chips)
        {
            RefGuardian guardian = RefGuardian.GetRef(chip.itemID);
            if (guardian != null)
            {
                chips.Add(new GuardianChip(guardian, chip.count));
            }
        }
        WinMsg.SendMsg(WinMsgType.GUARDIAN_UPDATE);
    }
}
