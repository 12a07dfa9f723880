using UnityEngine;

/// <summary>
/// The named spawn points of the loaded dungeon scene ("pos_101", "attack_3" …): their positions
/// and facings. A point the scene lacks stands at the origin facing forward.
/// </summary>
public class MobRefreshMgr : PluginSingleton<MobRefreshMgr>
{
    public Vector3 GetPosByName(string name)
    {
        GameObject point = GameObject.Find(name);
        return point != null ? point.transform.position : Vector3.zero;
    }

    public Vector3 GetPosByID(int dungeonId, string name)
    {
        return GetPosByName(name);
    }

    public Vector3 GetPosByID(int dungeonId, int pointId)
    {
        return GetPosByName(PointName(pointId));
    }

    public Vector3 GetEularByID(int dungeonId, string name)
    {
        GameObject point = GameObject.Find(name);
        return point != null ? point.transform.eulerAngles : Vector3.zero;
    }

    public Vector3 GetEularByID(int dungeonId, int pointId)
    {
        return GetEularByID(dungeonId, PointName(pointId));
    }

    // A numbered point is named "pos_" and its number.
    private static string PointName(int pointId)
    {
        return "pos_" + pointId;
    }
}
