/// <summary>
/// The recast tab of the recycle window.
/// </summary>
public class RecyleRecastGroup : RecyleListGroup
{
    public RecyleRecastGroup() : base(Recyle_Type.Recast, Recyle_ViewType.Card)
    {
    }

    /// <summary>The name of a team the card stands in ("TeamName_" + the team's kind); empty when none.</summary>
    public static string GetExistTeamName(long _sid)
    {
        CardTeamMgr teams = PluginSingleton<CardTeamMgr>.Instance;
        CardTeamData[] all = { teams.normalTeam, teams.arenaTeam, teams.endlessTeam, teams.guildTeam, teams.honorAttackTeam, teams.honorDefenseTeam, teams.barrierArenaTeam };
        foreach (CardTeamData team in all)
        {
            if (team.IsExistTeamBySid(_sid))
            {
                return GameMessage.GetLang("TeamName_" + team.type);
            }
        }
        return string.Empty;
    }
}
