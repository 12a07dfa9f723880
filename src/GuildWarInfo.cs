using System;

/// <summary>
/// The guild war's current stage and when it ends (an absolute time made from the seconds left
/// that the server sends).
/// </summary>
public class GuildWarInfo
{
    public GuildWarState state = GuildWarState.GuildWarStagePlan;
    public DateTime stageDueTime = DateTime.MinValue;

    /// <summary>
    /// Whole seconds until the stage ends, 0 once it has ended.
    /// </summary>
    public int GetRemainTime()
    {
        double seconds = stageDueTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds;
        return seconds > 0 ? (int)seconds : 0;
    }
}
