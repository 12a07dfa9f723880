using System.Collections.Generic;

/// <summary>
/// A dungeon level: its name and introduction, the scene and the spawn points it is fought in,
/// its boss and monsters, the extra skills its monsters have, its star conditions, the energy it
/// costs and how often a day it may be fought.
/// </summary>
public class RefLevel : RefTable<int, RefLevel>
{
    public int LevelID;
    public string Name;
    public string Intro;
    public string SceneName;
    public string StaticPos;
    // The spawn points, ';'-separated.
    public string BirthPos;
    public int BossID;
    public List<int> Monsters = new List<int>();
    public List<int> MobSkillList = new List<int>();
    // RefLevelCondition ids.
    public List<int> ConditionList = new List<int>();
    public int Energy;
    public int DayRepeat;

    protected override int RowKey
    {
        get { return LevelID; }
    }

    public static RefLevel GetRefLevel(int levelId)
    {
        return Find(levelId);
    }

    /// <summary>
    /// The levels of a kind (by the ten-thousands of their ids), in file order.
    /// </summary>
    public static List<RefLevel> GetRefLevels(AdventureType type)
    {
        return Rows.FindAll(level => level.LevelID / 10000 == (int)type);
    }

    public string GetName()
    {
        return GameMessage.GetLang(Name);
    }

    public string GetIntro()
    {
        return GameMessage.GetLang(Intro);
    }
}
