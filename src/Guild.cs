using Config;

/// <summary>
/// A guild in the guild ranking (GuildMgr.guildRankList): built from the rank reply's
/// core.GuildBrief.data row, its level looked up in the guild level table.
/// </summary>
public class Guild
{
    public long sid;
    public int rank;
    public int icon;
    public string name;
    /// <summary>
    /// The guild's member count, which the ranking shows over its level's member limit.
    /// </summary>
    public int score;
    public RefGuildLevel guildLevel;

    public Guild(core.GuildBrief.data _brief)
    {
        sid = _brief.sid;
        rank = _brief.rank;
        icon = _brief.icon;
        name = _brief.name;
        score = _brief.memberCount;
        guildLevel = RefGuildLevel.GetRef(_brief.level);
    }
}
