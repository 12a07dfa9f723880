/// <summary>
/// One match of the finals bracket: the attacking and defending guild (ids) and the winner's id
/// once it is decided (0 before).
/// </summary>
public class MatchTeamInfo
{
    public GuildMatchType matchType;
    public long attackGuild;
    public long defendGuild;
    public long winner;

    public MatchTeamInfo(GuildMatchType _matchType)
    {
        matchType = _matchType;
    }

    public void SetData(core.GuildFinalMatch.data _data)
    {
        attackGuild = _data.attackGuild;
        defendGuild = _data.defendGuild;
        winner = _data.winner;
    }

    /// <summary>
    /// Whether the player's own guild plays this match.
    /// </summary>
    public bool SelfGuildMatch()
    {
        long guildId = PluginSingleton<GuildMgr>.Instance.longGuildId;
        return guildId != 0 && (attackGuild == guildId || defendGuild == guildId);
    }
}
