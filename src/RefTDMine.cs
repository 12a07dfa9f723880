using System.Collections.Generic;

/// <summary>
/// A tower-defence mine: what it yields and how much, how long it is held (seconds), the power it
/// asks for, the level and gate it is fought at, and whether it is an elite mine.
/// </summary>
public class RefTDMine : RefData<RefTDMine>
{
    public MineType Type;
    public bool IsElite;
    public int Level;
    public int Gate;
    public int Time;
    public int OutputNumber;
    public int Power;

    public static RefTDMine GetRef(int id)
    {
        return Find(id);
    }

    public static List<RefTDMine> GetRefTDMineList(MineType type, bool elite)
    {
        return Rows.FindAll(mine => mine.Type == type && mine.IsElite == elite);
    }

    /// <summary>
    /// Orders mines by the power they ask for, then by ID.
    /// </summary>
    public static int Sort(RefTDMine a, RefTDMine b)
    {
        int byPower = a.Power.CompareTo(b.Power);
        return byPower != 0 ? byPower : a.ID.CompareTo(b.ID);
    }
}
