/*
 * Keeps the client's copy of world boss state from four server replies and raises events or a
 * window message when it changes. Init registers the reply handlers and Clear removes the same
 * four, so the two are called as a pair. Reset only wipes the cached data and leaves the handlers
 * in place. The Send_ methods only send requests; results come back later through the handlers.
 */
using System;
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The world boss (7/x): today's boss and its fight times (7/20), the damage ranking during the
/// fight (7/21), the booked automatic fight (7/22) and the damage rewards to fetch (22/33).
/// </summary>
public class WorldBossMgr : Singleton<WorldBossMgr>
{
    /// <summary>
    /// One row of the damage ranking.
    /// </summary>
    public class WorldBossDamageInfo
    {
        public string playerName = string.Empty;
        public long damage;
    }

    /// <summary>
    /// Starts as an empty info so GetWorldBossState can run before the first reply.
    /// </summary>
    public WorldBossInfo worldBossInfo = new WorldBossInfo();
    public List<WorldBossDamageInfo> worldBossDamageList = new List<WorldBossDamageInfo>();
    //自己的总伤害和排名
    public long totalDamage = 0;
    /// <summary>
    /// Kept as text, set from the reply's numeric rank.
    /// </summary>
    public string rank = "0";
    //鼓舞次数
    public int InspiringTime = 0;
    //伤害奖励的状态, 1 = can fetch
    public List<int> damageRewardStates = new List<int>();

    /// <summary>
    /// Raised after worldBossInfo is replaced; listeners read the new object from the field.
    /// </summary>
    public event Action OnWorldBossInfoChange;
    public event Action OnGetWorldBossDamageList;

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(7, 20, S0714_QueryWorldBossInfo, true);
        handler.RegisterHandler(7, 21, S0715_WorldBossDamageList, true);
        handler.RegisterHandler(7, 22, S0716_WorldBossAutoFight, true);
        handler.RegisterHandler(22, 33, S1621_WorldBossDamageRewardPanel, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(7, 20, S0714_QueryWorldBossInfo);
        handler.UnregisterHandler(7, 21, S0715_WorldBossDamageList);
        handler.UnregisterHandler(7, 22, S0716_WorldBossAutoFight);
        handler.UnregisterHandler(22, 33, S1621_WorldBossDamageRewardPanel);
    }

    /// <summary>
    /// Forgets the last account's boss state, on logout.
    /// </summary>
    public void Reset()
    {
        worldBossInfo = new WorldBossInfo();
        worldBossDamageList.Clear();
        totalDamage = 0;
        rank = "0";
        InspiringTime = 0;
        damageRewardStates.Clear();
    }

    public void Send_QueryWorldBossInfo() { Session.session.Send(make_C0714_QueryWorldBossInfo.Make()); }
    public void Send_WorldBossDamageList() { Session.session.Send(make_C0715_WorldBossDamageList.Make()); }
    public void Send_C0716_WorldBossAutoFight(bool _auto) { Session.session.Send(make_C0716_WorldBossAutoFight.Make(_auto)); }
    public void Send_C1621_WorldBossDamageRewardPanel() { Session.session.Send(make_C1621_WorldBossDamageRewardPanel.Make()); }

    /// <summary>
    /// Compares the server time held by worldBossInfo with the stored times. Before beginTime is
    /// Prepare. Before endTime with the boss alive is Fighting. Anything else is Over: with the
    /// fight begun and endTime still ahead, a dead boss already gives Over.
    /// </summary>
    public WorldBossState GetWorldBossState()
    {
        DateTime now = worldBossInfo.ServerTime;
        if (now < worldBossInfo.beginTime)
            return WorldBossState.Prepare;
        if (now < worldBossInfo.endTime && !worldBossInfo.isBossDead)
            return WorldBossState.Fighting;
        return WorldBossState.Over;
    }

    public int GetDamageRewardCanFetchCount()
    {
        // Only entries equal to 1 count; any other state value is skipped.
        return damageRewardStates.FindAll(s => s == 1).Count;
    }

    /// <summary>
    /// Begin and end arrive as seconds from now.
    /// </summary>
    private void S0714_QueryWorldBossInfo(NetworkPacket _msg)
    {
        c2g.S_QueryWorldBossInfo.data data = _msg.GetPacketData<c2g.S_QueryWorldBossInfo.data>();
        DateTime now = PluginSingleton<VersionMgr>.Instance.serverNow;
        WorldBossInfo info = new WorldBossInfo();
        // The seconds count from the server time when the reply is handled. With beginSeconds 300,
        // the fight begins five minutes after arrival, and a negative value lies in the past. A
        // new info is built and swapped in whole, so readers never see a half-filled one.
        info.beginTime = now.AddSeconds(data.beginSeconds);
        info.endTime = now.AddSeconds(data.endSeconds);
        info.bossGrade = data.bossGrade;
        info.isBossDead = data.isBossDead;
        info.weeklyHeroRefId = data.weeklyHeroRefId;
        info.dailyHeroRefId_1 = data.dailyHeroRefId_1;
        info.dailyHeroRefId_2 = data.dailyHeroRefId_2;
        info.dailyHeroRefId_3 = data.dailyHeroRefId_3;
        worldBossInfo = info;
        if (OnWorldBossInfoChange != null)
            OnWorldBossInfoChange();
    }

    private void S0715_WorldBossDamageList(NetworkPacket _msg)
    {
        c2g.S_WorldBossDamageList.data data = _msg.GetPacketData<c2g.S_WorldBossDamageList.data>();
        // The list is rebuilt in place, so anyone holding the list reference sees the new rows.
        worldBossDamageList.Clear();
        foreach (core.BossLevelDamageInfo.data row in data.damageList)
        {
            WorldBossDamageInfo info = new WorldBossDamageInfo();
            info.playerName = row.playername;
            info.damage = row.damage;
            worldBossDamageList.Add(info);
        }
        totalDamage = data.totalDamage;
        rank = data.rank.ToString();
        if (OnGetWorldBossDamageList != null)
            OnGetWorldBossDamageList();
    }

    private void S0716_WorldBossAutoFight(NetworkPacket _msg)
    {
        c2g.S_WorldBossAutoFight.data data = _msg.GetPacketData<c2g.S_WorldBossAutoFight.data>();
        // On failure the error enum's name is shown and the stored auto fight flag keeps its old
        // value.
        if (data.ret != core.ProtoEnum.GeneralErrorResult.GeneralOK)
        {
            GameMessage.ShowMessage(data.ret.ToString());
            return;
        }
        PluginSingleton<PlayerInforMgr>.Instance.playerInfo.worldBossAutoFight = data.autoFight;
    }

    private void S1621_WorldBossDamageRewardPanel(NetworkPacket _msg)
    {
        // The reply's own list becomes the stored list, and then a CHALLENGE_UPDATE window message
        // is sent.
        damageRewardStates = _msg.GetPacketData<c2g.S_WorldBossDamageRewardPanel.data>().states;
        WinMsg.SendMsg(WinMsgType.CHALLENGE_UPDATE);
    }
}
