/// <summary>
/// A world boss: the scene and spawn points, the boss card and where it appears, and the heroes
/// of the week and of the day with the skill each brings to the fight.
/// </summary>
public class RefWorldBoss : RefData<RefWorldBoss>
{
    public string SceneName;
    public string StaticPos;
    public string BirthPos;
    public int BOSSID;
    public int BossBirthPos;
    public int WeeklyHeroID;
    public int WeeklySkillID;
    public int DailyHeroID;
    public int DailySkillID;

    public static RefWorldBoss GetWorldBoss(int id)
    {
        return Find(id);
    }

    public static RefWorldBoss GetWeeklyBoss(int heroId)
    {
        return Rows.Find(row => row.WeeklyHeroID == heroId);
    }

    public static int GetWeeklySkillId(int heroId)
    {
        RefWorldBoss boss = GetWeeklyBoss(heroId);
        return boss != null ? boss.WeeklySkillID : 0;
    }

    public static int GetDailySkillId(int heroId)
    {
        RefWorldBoss boss = Rows.Find(row => row.DailyHeroID == heroId);
        return boss != null ? boss.DailySkillID : 0;
    }
}
