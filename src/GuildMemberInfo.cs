/*
 * Turns a guild member record from the server into the arena-style player card plus guild fields.
 * GuildMgr builds one for each member it receives. SetData overwrites every field from the record,
 * so an instance always reflects a single reply.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// One guild member: the player card that member rows show, his job and his guild activity.
/// </summary>
public class GuildMemberInfo : ArenaInfo
{
    public RefGuildJob jobInfo = null;
    public bool isOnline = false;
    public int lastOnlineTime = 0;
    public int todayDonate = 0;
    public int recentDonate = 0;
    public int leftDonate = 0;
    public int todayJoinWarCount = 0;
    public DateTime joinTime = DateTime.MinValue;

    public void SetData(core.GuildMember.data _info)
    {
        // The guild name comes from GuildMgr's current guildInfo, not from the member record.
        // Guild info must therefore arrive before the members for the card to show the right name.
        SetPlayer(_info.cid, _info.serverId, _info.name, _info.icon, _info.borderId, _info.fightPower, _info.teamLevel, _info.vipLevel, PluginSingleton<GuildMgr>.Instance.guildInfo.name);
        jobInfo = RefGuildJob.GetRef(_info.job);
        isOnline = _info.isOnline;
        lastOnlineTime = _info.lastOnlineTime;
        todayDonate = _info.todayDonate;
        recentDonate = _info.recentDonate;
        leftDonate = _info.leftDonate;
        todayJoinWarCount = _info.todayJoinWarCount;
        joinTime = TimeUtil.TimeStampToDateTime(_info.joinTime);
    }
}
