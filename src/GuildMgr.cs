/*
 * Keeps the client's guild state from the 16/x and 17/52 replies, which Init registers and Clear
 * removes, and offers the red-dot checks built on that state. Each Send_ method asks for one part,
 * and its reply replaces that part: the guild info with the player's own entry, the member map
 * keyed by cid, the join-request count, the rank list, or the mercenary reward count. Only the
 * guild-info reply runs GetInfoCallback. A successful leave resets the guild, the member entry and
 * the member map, then opens the main window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;
using Config;

/// <summary>
/// The player's guild (16/x): guild info, members, join requests and the guild ranking. The
/// guild windows register for the same replies and redraw from this state when they arrive.
/// </summary>
public class GuildMgr : PluginSingleton<GuildMgr>
{
    public GuildInfo guildInfo = new GuildInfo();
    //自己在公会中的信息
    public GuildMemberInfo memberInfo = new GuildMemberInfo();
    public Dictionary<long, GuildMemberInfo> memberList = new Dictionary<long, GuildMemberInfo>();
    public List<Guild> guildRankList = new List<Guild>();
    //退出公会后再次加入的剩余冷却秒数
    public int surplusTime = 0;
    //公会信息返回后执行一次
    public List<EventDelegate> GetInfoCallback = new List<EventDelegate>();
    //待处理的入会申请数
    public int requestCount = 0;
    //可领取的佣兵收益数
    public int mercenaryRewardCount = 0;

    public long longGuildId
    {
        get { return guildInfo.sid; }
    }

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(16, 17, S1011_LeaveGuild, true);
        handler.RegisterHandler(16, 19, S1013_RequireGuildInfo, true);
        handler.RegisterHandler(16, 21, S1015_RefreshMemberInfo, true);
        handler.RegisterHandler(16, 22, S1016_ReuireRequestInfo, true);
        handler.RegisterHandler(16, 23, S1017_DelMember, true);
        handler.RegisterHandler(16, 24, S1018_ReuireMemberList, true);
        handler.RegisterHandler(16, 59, S103b_QueryGuildRankList, true);
        handler.RegisterHandler(17, 52, S1134_MercenaryRewardInfo, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(16, 17, S1011_LeaveGuild);
        handler.UnregisterHandler(16, 19, S1013_RequireGuildInfo);
        handler.UnregisterHandler(16, 21, S1015_RefreshMemberInfo);
        handler.UnregisterHandler(16, 22, S1016_ReuireRequestInfo);
        handler.UnregisterHandler(16, 23, S1017_DelMember);
        handler.UnregisterHandler(16, 24, S1018_ReuireMemberList);
        handler.UnregisterHandler(16, 59, S103b_QueryGuildRankList);
        handler.UnregisterHandler(17, 52, S1134_MercenaryRewardInfo);
        GetInfoCallback.Clear();
    }

    public void Send_RequireGuildInfo() { Session.session.Send(make_C1013_RequireGuildInfo.Make()); }
    public void Send_ReuireMemberList() { Session.session.Send(make_C1018_ReuireMemberList.Make()); }
    public void Send_ReuireRequestInfo() { Session.session.Send(make_C1016_ReuireRequestInfo.Make()); }
    public void Send_QueryGuildRankList() { Session.session.Send(make_C103b_QueryGuildRankList.Make()); }
    public void Send_LeaveGuild() { Session.session.Send(make_C1011_LeaveGuild.Make()); }

    private void S1013_RequireGuildInfo(NetworkPacket _msg)
    {
        c2g.S_RequireGuildInfo.data data = _msg.GetPacketData<c2g.S_RequireGuildInfo.data>();
        // guildInfo is rebuilt even when the reply has no guild, so such a reply leaves an empty
        // guild record. surplusTime is taken from the reply either way.
        guildInfo = new GuildInfo();
        surplusTime = data.surplusTime;
        if (data.guild != null)
        {
            guildInfo.sid = data.guild.sid;
            guildInfo.name = data.guild.name;
            guildInfo.icon = data.guild.icon;
            guildInfo.desc = data.guild.desc;
            guildInfo.rank = data.guild.rank;
            guildInfo.historyDonate = data.guild.historyDonate;
            guildInfo.guildLevel = RefGuildLevel.GetRef(data.guild.level);
        }
        // If the reply has no self entry, the previous memberInfo is kept.
        if (data.self != null)
        {
            memberInfo = new GuildMemberInfo();
            memberInfo.SetData(data.self);
        }
        // The callbacks run after both parts are set, so they see the new guild and the new member
        // info together.
        EventDelegate.Execute(GetInfoCallback);
    }

    private void S1018_ReuireMemberList(NetworkPacket _msg)
    {
        c2g.S_ReuireMemberList.data data = _msg.GetPacketData<c2g.S_ReuireMemberList.data>();
        // The map is rebuilt from scratch, so members missing from the reply are dropped.
        // SetMember also refreshes memberInfo when the player's own cid appears.
        memberList.Clear();
        foreach (core.GuildMember.data member in data.members)
        {
            SetMember(member);
        }
    }

    private void S1015_RefreshMemberInfo(NetworkPacket _msg)
    {
        c2g.S_RefreshMemberInfo.data data = _msg.GetPacketData<c2g.S_RefreshMemberInfo.data>();
        SetMember(data.member);
    }

    private void SetMember(core.GuildMember.data _member)
    {
        GuildMemberInfo info = new GuildMemberInfo();
        info.SetData(_member);
        // Keyed by cid, a member that arrives twice keeps the later record, and a single-member
        // update either adds an entry or overwrites one.
        memberList[info.cid] = info;
        // The player's own entry also becomes memberInfo, so memberInfo and the map hold the same
        // object.
        if (info.cid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id)
        {
            memberInfo = info;
        }
    }

    private void S1017_DelMember(NetworkPacket _msg)
    {
        c2g.S_DelMember.data data = _msg.GetPacketData<c2g.S_DelMember.data>();
        // Removing a cid that is not in the map does nothing. memberInfo is not touched here.
        memberList.Remove(data.cid);
    }

    private void S1016_ReuireRequestInfo(NetworkPacket _msg)
    {
        c2g.S_ReuireRequestInfo.data data = _msg.GetPacketData<c2g.S_ReuireRequestInfo.data>();
        // Only the number of requests is kept, not the requests themselves; ShowRequestTip reads
        // this count.
        requestCount = data.requests.Count;
    }

    private void S103b_QueryGuildRankList(NetworkPacket _msg)
    {
        c2g.S_QueryGuildRankList.data data = _msg.GetPacketData<c2g.S_QueryGuildRankList.data>();
        // Each brief record becomes a Guild, kept in reply order.
        guildRankList = data.guilds.ConvertAll(brief => new Guild(brief));
    }

    private void S1134_MercenaryRewardInfo(NetworkPacket _msg)
    {
        c2g.S_MercenaryRewardInfo.data data = _msg.GetPacketData<c2g.S_MercenaryRewardInfo.data>();
        mercenaryRewardCount = data.count;
    }

    /// <summary>
    /// Leaving empties the guild state and goes back to the city; the join cooldown comes from the reply.
    /// </summary>
    private void S1011_LeaveGuild(NetworkPacket _msg)
    {
        c2g.S_LeaveGuild.data data = _msg.GetPacketData<c2g.S_LeaveGuild.data>();
        // On failure the result's name is shown as a notice, and all guild state stays as it was.
        if (data.result != core.ProtoEnum.GeneralErrorResult.Success)
        {
            GameMessage.ShowSystemNoticeEx(data.result.ToString(), MessageWindowType.Text);
            return;
        }
        guildInfo = new GuildInfo();
        memberInfo = new GuildMemberInfo();
        memberList.Clear();
        surplusTime = data.surplusTime;
        // The guild hall is left for the city.
        Send.SendMsg(SendType.Restrict, new Action(DefaultOpen.OpenMainWindow));
    }

    /// <summary>
    /// Join requests wait and the player's job may manage the guild.
    /// </summary>
    public bool ShowRequestTip()
    {
        // Both conditions must hold. For example, three waiting requests with a job whose
        // ViewGuildManage is 0 show no tip, and a player with no job shows none either.
        return requestCount > 0 && memberInfo.jobInfo != null && memberInfo.jobInfo.ViewGuildManage != 0;
    }

    public bool ShowSelfMercenaryTip()
    {
        return mercenaryRewardCount > 0;
    }

    public bool ShowTotalTip()
    {
        // The overall tip shows only while the player is in a guild. With sid 0 it is false even
        // when requestCount or mercenaryRewardCount is above zero.
        return guildInfo.sid != 0 && (ShowRequestTip() || ShowSelfMercenaryTip());
    }
}
