/// <summary>
/// The stage of the guild war (GuildWarInfo.state): planning before it opens, signing up the
/// defence points, preparing the plunder, and the finals.
/// </summary>
public enum GuildWarState
{
    GuildWarStagePlan = 0,
    SIGNUP = 1,
    PlunderPrepare = 2,
    FINAL = 3,
}
