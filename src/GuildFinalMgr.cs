using System;
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The guild war finals (10/80-91): the bracket, the battlefield of the match being viewed (kept by GuildWarFinalWindow), the
/// player's PvP cooldown and wins, the PvE time limit and a battlefield's fight records. The
/// finals windows register for the same replies and redraw from this state.
/// </summary>
public class GuildFinalMgr : PluginSingleton<GuildFinalMgr>
{
    public GuildFinalMatchInfo matchInfo = new GuildFinalMatchInfo();
    //战场信息返回后执行一次
    public List<EventDelegate> GetBattlefieldCall = new List<EventDelegate>();
    //PVP挑战冷却结束时执行
    public List<EventDelegate> PVPDueTimeCall = new List<EventDelegate>();
    public DateTime pvpCDTime = DateTime.MinValue;
    public int winTimes = 0;
    public DateTime pveExpireTime = DateTime.MinValue;
    public List<core.SimpleFightReview.data> fightRecordList = new List<core.SimpleFightReview.data>();

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(10, 80, S0a50_QueryMatchInfo, true);
        handler.RegisterHandler(10, 81, S0a51_BattlefieldInfo, true);
        handler.RegisterHandler(10, 82, S0a52_ChallengeInfo, true);
        handler.RegisterHandler(10, 90, S0a5a_PointFightRecords, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(10, 80, S0a50_QueryMatchInfo);
        handler.UnregisterHandler(10, 81, S0a51_BattlefieldInfo);
        handler.UnregisterHandler(10, 82, S0a52_ChallengeInfo);
        handler.UnregisterHandler(10, 90, S0a5a_PointFightRecords);
        GetBattlefieldCall.Clear();
        PVPDueTimeCall.Clear();
    }

    public void Send_QueryMatchInfo() { Session.session.Send(make_C0a50_GuildFinals_QueryMatchInfo.Make()); }
    public void Send_QueryBattlefieldInfo(GuildMatchType _matchType) { Session.session.Send(make_C0a51_GuildFinals_BattlefieldInfo.Make((int)_matchType)); }
    public void Send_QueryChallengeInfo() { Session.session.Send(make_C0a52_GuildFinals_ChallengeInfo.Make()); }
    public void Send_PointFightRecords(GuildMatchType _matchType, long _guildId) { Session.session.Send(make_C0a5a_GuildFinals_PointFightRecords.Make((int)_matchType, _guildId)); }

    /// <summary>
    /// A match can be viewed once both of its guilds are known.
    /// </summary>
    public bool IsMatchValid(GuildMatchType _matchType)
    {
        MatchTeamInfo match = matchInfo.GetMatch(_matchType);
        return match.attackGuild != 0 && match.defendGuild != 0;
    }

    /// <summary>
    /// 0 not begun, 1 under way, 2 ended: the semifinals are played in FourMatch, the final and
    /// the third-place match in FinalMatch.
    /// </summary>
    public int GetMatchState(GuildMatchType _matchType)
    {
        bool semifinal = _matchType == GuildMatchType.SemiFinal_14 || _matchType == GuildMatchType.SemiFinal_23;
        GuildFinalState playState = semifinal ? GuildFinalState.FourMatch : GuildFinalState.FinalMatch;
        if (matchInfo.matchState < playState)
            return 0;
        return matchInfo.matchState == playState ? 1 : 2;
    }

    private void S0a50_QueryMatchInfo(NetworkPacket _msg)
    {
        c2g.S_GuildFinals_QueryMatchInfo.data data = _msg.GetPacketData<c2g.S_GuildFinals_QueryMatchInfo.data>();
        if (data.res == core.ProtoEnum.GeneralErrorResult.SUCCESS)
            matchInfo.SetData(data);
    }

    private void S0a51_BattlefieldInfo(NetworkPacket _msg)
    {
        c2g.S_GuildFinals_BattlefieldInfo.data data = _msg.GetPacketData<c2g.S_GuildFinals_BattlefieldInfo.data>();
        if (data.res != core.ProtoEnum.GeneralErrorResult.SUCCESS)
        {
            GameMessage.ShowMessage(data.res.ToString());
            return;
        }
        // The finals windows read the battlefield from GuildWarFinalWindow, which shows it.
        GuildBattlefield battlefield = new GuildBattlefield();
        battlefield.SetData(data);
        BaseWindowWrapper<GuildWarFinalWindow>.instance.battlefieldInfo = battlefield;
        EventDelegate.Execute(GetBattlefieldCall);
    }

    private void S0a52_ChallengeInfo(NetworkPacket _msg)
    {
        c2g.S_GuildFinals_ChallengeInfo.data data = _msg.GetPacketData<c2g.S_GuildFinals_ChallengeInfo.data>();
        pvpCDTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.pvpCDTime);
        winTimes = data.winTimes;
        pveExpireTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.pveRemainTime);
    }

    private void S0a5a_PointFightRecords(NetworkPacket _msg)
    {
        fightRecordList = _msg.GetPacketData<c2g.S_GuildFinals_PointFightRecords.data>().records;
    }
}
