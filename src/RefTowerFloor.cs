using System.Collections.Generic;

/// <summary>
/// A floor of a tower (the endless tower, the level tower): the level fought there, its conditions,
/// whether a boss guards it, and its kind. Floors come in groups; a group's kind is the Type of
/// its first floor unless a floor sets its own.
/// </summary>
public abstract class RefTowerFloor<T> : RefData<T> where T : RefTowerFloor<T>
{
    public int LevelID;
    public int Group;
    public List<int> ConditionIDList = new List<int>();
    public bool IsBoss;
    public EndlessType Type;

    public static T GetRef(int id)
    {
        return Find(id);
    }

    public static EndlessType GetEndlessType(int id, int group)
    {
        T floor = Find(id);
        if (floor != null && floor.Type != EndlessType.ET_Combination)
        {
            return floor.Type;
        }
        List<T> floors = GroupFloors(group);
        return floors.Count > 0 ? floors[0].Type : EndlessType.ET_Combination;
    }

    /// <summary>
    /// Whether the floor is an odd one (1st, 3rd …) of its group.
    /// </summary>
    public static bool GetIsSingular(int id, int group)
    {
        int index = GroupFloors(group).FindIndex(floor => floor.ID == id);
        return index >= 0 && index % 2 == 0;
    }

    private static List<T> GroupFloors(int group)
    {
        List<T> floors = Rows.FindAll(floor => floor.Group == group);
        floors.Sort((a, b) => a.ID.CompareTo(b.ID));
        return floors;
    }
}
