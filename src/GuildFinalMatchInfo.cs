using System;
using System.Collections.Generic;

/// <summary>
/// The finals bracket: its stage and when the stage ends, the four matches and the guilds in them.
/// </summary>
public class GuildFinalMatchInfo
{
    public GuildFinalState matchState = GuildFinalState.WaitFourMatch;
    public DateTime dueTime = DateTime.MinValue;
    public MatchTeamInfo semifinal14 = new MatchTeamInfo(GuildMatchType.SemiFinal_14);
    public MatchTeamInfo semifinal23 = new MatchTeamInfo(GuildMatchType.SemiFinal_23);
    public MatchTeamInfo finalMatch = new MatchTeamInfo(GuildMatchType.Final);
    public MatchTeamInfo thirdMatch = new MatchTeamInfo(GuildMatchType.Third);
    private Dictionary<long, GuildWarRankInfo> guilds = new Dictionary<long, GuildWarRankInfo>();

    public void SetData(c2g.S_GuildFinals_QueryMatchInfo.data _data)
    {
        matchState = (GuildFinalState)_data.state;
        dueTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(_data.remainTime);
        guilds.Clear();
        foreach (core.GuildWarRank.data guild in _data.guilds)
        {
            GuildWarRankInfo info = new GuildWarRankInfo();
            info.SetData(guild);
            guilds[info.sid] = info;
        }
        foreach (core.GuildFinalMatch.data match in _data.matches)
        {
            GetMatch((GuildMatchType)match.matchType).SetData(match);
        }
    }

    public MatchTeamInfo GetMatch(GuildMatchType _matchType)
    {
        switch (_matchType)
        {
            case GuildMatchType.SemiFinal_14:
                return semifinal14;
            case GuildMatchType.SemiFinal_23:
                return semifinal23;
            case GuildMatchType.Final:
                return finalMatch;
            default:
                return thirdMatch;
        }
    }

    /// <summary>
    /// The guild of the finals with that id, or null when it is not in the finals.
    /// </summary>
    public GuildWarRankInfo GetMatchGuild(long _guildId)
    {
        GuildWarRankInfo info;
        guilds.TryGetValue(_guildId, out info);
        return info;
    }
}
