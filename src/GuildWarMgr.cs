/*
 * Keeps the guild war state from the server replies that Init registers and Clear removes. The
 * 10/16 reply sets the stage and rebuilds the stronghold map keyed by id, while 10/17 changes only
 * the stage; both turn the remaining seconds into a due time based on VersionMgr.Now.
 * Send_PlunderPrepare leads to 10/51, which rebuilds the defender, his team with the health left
 * on each card, and the plunder ranking. The fight-queue replies on 23/51 to 23/53 set or empty
 * guildFightQueue and its stronghold id.
 */
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The guild war (10/x, KR fight queue 23/51-53): the stage and its end, the strongholds, the
/// plunder target being prepared (defender, his team, the guild ranking) and the totals of a
/// chain of plunder fights that ArenaCombatMgr adds up until the summary opens.
/// </summary>
public class GuildWarMgr : PluginSingleton<GuildWarMgr>
{
    public GuildWarInfo guildWarInfo = new GuildWarInfo();
    public Dictionary<int, StrongHoldInfo> strongHolds = new Dictionary<int, StrongHoldInfo>();
    public List<GuildWarRankInfo> plunderGuildList = new List<GuildWarRankInfo>();

    //据点防守玩家及其队伍
    public ArenaOpponentInfo defender = new ArenaOpponentInfo();
    public CardTeamData defenderTeam = null;
    //PlayerFightObj按TeamType.GuildWar读取的队伍：即据点防守队伍
    public CardTeamData viewTeamData = null;

    //连续掠夺战斗的统计，开战前由GuildPlunderPrepareWindow清零
    public int fightCount = 0;
    public List<core.PrizeItem.data> prize = new List<core.PrizeItem.data>();
    public int activity = 0;
    public Dictionary<long, core.TDMineInfo.tdCardInfo> teamHpList = new Dictionary<long, core.TDMineInfo.tdCardInfo>();
    public List<DamageRecordInfo> damageRecordList = new List<DamageRecordInfo>();

    //排队中的据点id与队列
    public int id = 0;
    public List<GuildWarFightQueueItem.data> guildFightQueue = new List<GuildWarFightQueueItem.data>();

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(10, 16, S0a10_GuildWar_QueryWarInfo, true);
        handler.RegisterHandler(10, 17, S0a11_GuildWar_StageUpdate, true);
        handler.RegisterHandler(10, 51, S0a33_GuildWar_PlunderPrepareInfo, true);
        handler.RegisterHandler(23, 51, S1733_GuildWar_ReqLeaveGuildFightQueue, true);
        handler.RegisterHandler(23, 52, S1734_GuildWar_FightQueueUpdate, true);
        handler.RegisterHandler(23, 53, S1735_GuildWar_FightQueueQuitNotify, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(10, 16, S0a10_GuildWar_QueryWarInfo);
        handler.UnregisterHandler(10, 17, S0a11_GuildWar_StageUpdate);
        handler.UnregisterHandler(10, 51, S0a33_GuildWar_PlunderPrepareInfo);
        handler.UnregisterHandler(23, 51, S1733_GuildWar_ReqLeaveGuildFightQueue);
        handler.UnregisterHandler(23, 52, S1734_GuildWar_FightQueueUpdate);
        handler.UnregisterHandler(23, 53, S1735_GuildWar_FightQueueQuitNotify);
    }

    public void Send_QueryWarInfo() { Session.session.Send(make_C0a10_GuildWar_QueryWarInfo.Make()); }
    public void Send_PlunderPrepare(int _id) { Session.session.Send(make_C0a33_GuildWar_PlunderPrepare.Make(_id)); }
    public void Send_ExitPlunderPrepare(int _id) { Session.session.Send(make_C0a34_GuildWar_ExitPlunderPrepare.Make(_id)); }
    public void Send_GuildWar_ReqLeaveGuildFightQueue(int _id) { Session.session.Send(make_C1733_GuildWar_ReqLeaveGuildFightQueue.Make(_id)); }

    /// <summary>
    /// An unknown id gives the default value, because TryGetValue sets the out value to its default
    /// on a miss.
    /// </summary>
    public StrongHoldInfo GetStrongHoldInfo(int _id)
    {
        StrongHoldInfo info;
        strongHolds.TryGetValue(_id, out info);
        return info;
    }

    /// <summary>
    /// Whether the player guards one of the strongholds signed up for the war.
    /// </summary>
    public bool IsSignupPointDefend(long _cid)
    {
        // Scans every stronghold's defender cids in turn. With no strongholds loaded, the result
        // is false.
        foreach (StrongHoldInfo info in strongHolds.Values)
        {
            if (info.defenderCids.Contains(_cid))
                return true;
        }
        return false;
    }

    private void S0a10_GuildWar_QueryWarInfo(NetworkPacket _msg)
    {
        c2g.S_GuildWar_QueryWarInfo.data data = _msg.GetPacketData<c2g.S_GuildWar_QueryWarInfo.data>();
        SetStage(data.state, data.stageRemainTime);
        // The map is rebuilt, so strongholds missing from the reply disappear. If an id repeats,
        // the last record wins.
        strongHolds.Clear();
        foreach (core.StrongHold.data hold in data.strongHolds)
        {
            StrongHoldInfo info = new StrongHoldInfo();
            info.SetData(hold);
            strongHolds[info.id] = info;
        }
    }

    private void S0a11_GuildWar_StageUpdate(NetworkPacket _msg)
    {
        c2g.S_GuildWar_StageUpdate.data data = _msg.GetPacketData<c2g.S_GuildWar_StageUpdate.data>();
        SetStage(data.state, data.stageRemainTime);
    }

    /// <summary>
    /// The stronghold picked for a plunder: its defender and his team, and the guilds ranked by
    /// what they took from it.
    /// </summary>
    private void S0a33_GuildWar_PlunderPrepareInfo(NetworkPacket _msg)
    {
        c2g.S_GuildWar_PlunderPrepareInfo.data data = _msg.GetPacketData<c2g.S_GuildWar_PlunderPrepareInfo.data>();
        defender = new ArenaOpponentInfo();
        defender.SetData(data.defender);
        // The defender's cards carry the health left from earlier plunders (GuildWarCardInfo).
        Dictionary<long, GuildWarCardInfo> cards = new Dictionary<long, GuildWarCardInfo>();
        foreach (core.Card.data card in data.cards)
        {
            GuildWarCardInfo info = new GuildWarCardInfo();
            info.SetData(card);
            // Cards are keyed by sId so that the hp list and the battle and reserve places can
            // find them.
            cards[info.sId] = info;
        }
        foreach (core.TDMineInfo.tdCardInfo hp in data.cardHpList)
        {
            GuildWarCardInfo info;
            // Hp entries for a sid that is not among the cards are skipped. Cards with no hp entry
            // keep the health SetData gave them.
            if (cards.TryGetValue(hp.sid, out info))
            {
                info.curHp = hp.curHp;
                info.maxHp = hp.maxHp;
            }
        }
        // A new team object is built on each reply, so a window that still holds the previous
        // defenderTeam keeps the old team.
        defenderTeam = new CardTeamData(TeamType.GuildWar);
        CardTeamPlaces.Fill(defenderTeam.recordBattle, data.battle, cards);
        CardTeamPlaces.Fill(defenderTeam.recordReserve, data.reserve, cards);
        // viewTeamData and defenderTeam refer to the same object; a change made through one shows
        // through the other.
        viewTeamData = defenderTeam;
        // The ranking is emptied and refilled in reply order.
        plunderGuildList.Clear();
        foreach (core.GuildWarRank.data rank in data.rankList)
        {
            GuildWarRankInfo info = new GuildWarRankInfo();
            info.SetData(rank);
            plunderGuildList.Add(info);
        }
    }

    private void S1733_GuildWar_ReqLeaveGuildFightQueue(NetworkPacket _msg)
    {
        c2g.S_GuildWar_ReqLeaveGuildFightQueue.data data = _msg.GetPacketData<c2g.S_GuildWar_ReqLeaveGuildFightQueue.data>();
        // The queue is emptied only on SUCCESS. Any other result leaves the queue and id
        // unchanged.
        if (data.result == core.ProtoEnum.LeaveGuildFightQueueResult.SUCCESS)
            guildFightQueue.Clear();
    }

    private void S1734_GuildWar_FightQueueUpdate(NetworkPacket _msg)
    {
        c2g.S_GuildWar_FightQueueUpdate.data data = _msg.GetPacketData<c2g.S_GuildWar_FightQueueUpdate.data>();
        id = data.id;
        // The reply's list replaces the queue outright, together with the stronghold id it belongs
        // to.
        guildFightQueue = data.queue;
    }

    private void S1735_GuildWar_FightQueueQuitNotify(NetworkPacket _msg)
    {
        // A quit notice empties the queue but leaves id at the last stronghold it held.
        guildFightQueue.Clear();
    }

    private void SetStage(int _state, int _remainSeconds)
    {
        guildWarInfo.state = (GuildWarState)_state;
        // For example, 90 remaining seconds with Now at 12:00:00 gives a due time of 12:01:30. The
        // state is cast straight from the reply's int to GuildWarState.
        guildWarInfo.stageDueTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(_remainSeconds);
    }
}
