/// <summary>
/// The tip of an arena opponent's team.
/// </summary>
public class TeamToolTips : TeamTips<TeamToolTips>
{
    public static TeamToolTips instance
    {
        get { return Instance; }
    }
}
