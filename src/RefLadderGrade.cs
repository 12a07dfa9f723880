using System.Collections.Generic;

/// <summary>
/// A grade of the ladder arena (LadderLevel, from 1): its name, icon and the material (texture)
/// of its badge.
/// </summary>
public class RefLadderGrade : RefTable<int, RefLadderGrade>
{
    public int LadderLevel;
    public string Name;
    public string Icon;
    public string Material;

    protected override int RowKey
    {
        get { return LadderLevel; }
    }

    /// <summary>
    /// The grades by level.
    /// </summary>
    public static Dictionary<int, RefLadderGrade> ladderGrade
    {
        get { return Table; }
    }

    public static RefLadderGrade GetLadderGrade(int level)
    {
        return Find(level);
    }

    public string GetName()
    {
        return GameMessage.GetLang(Name);
    }
}
