/// <summary>
/// The tip of the team defending a guild war stronghold.
/// </summary>
public class GuildWarTeamTips : TeamTips<GuildWarTeamTips>
{
}
