using System.Collections.Generic;

/// <summary>
/// A monster spawn of a dungeon: one of MobID at one of the named points Pos, in wave Group
/// (the fighter's group number; waves come in ascending order).
/// </summary>
public class RefRefreshMob : RefData<RefRefreshMob>
{
    public int DungeonID;
    public List<int> MobID = new List<int>();
    public List<string> Pos = new List<string>();
    public int Group;

    /// <summary>
    /// The spawns of a dungeon, in table order.
    /// </summary>
    public static RefRefreshMob GetRef(int id)
    {
        return Find(id);
    }

    public static List<RefRefreshMob> GetRefreshMobList(int dungeonId)
    {
        return Rows.FindAll(mob => mob.DungeonID == dungeonId);
    }
}
