using System;

/// <summary>
/// Today's world boss: when its fight begins and ends, its grade, whether it is dead, and the
/// heroes that get a bonus skill against it this week and today.
/// </summary>
public class WorldBossInfo
{
    public DateTime beginTime = DateTime.MinValue;
    public DateTime endTime = DateTime.MinValue;
    public int bossGrade = 1;
    public bool isBossDead;
    public int weeklyHeroRefId;
    public int dailyHeroRefId_1;
    public int dailyHeroRefId_2;
    public int dailyHeroRefId_3;

    public DateTime ServerTime
    {
        get { return PluginSingleton<VersionMgr>.Instance.serverNow; }
    }
}
