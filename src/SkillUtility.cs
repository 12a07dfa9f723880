using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Distance helpers of the fight.
/// </summary>
public static class SkillUtility
{
    /// <summary>
    /// Whether b is within range of a on the ground (heights ignored).
    /// </summary>
    public static bool WithinTheRange(Vector3 a, Vector3 b, float range)
    {
        return Vector3.Distance(a.SetY(0), b.SetY(0)) <= range;
    }

    /// <summary>
    /// The living fighter of the list nearest to obj (other than obj) within maxRange, or null.
    /// </summary>
    public static BaseFightObj GetNearestObj(BaseFightObj obj, Dictionary<int, BaseFightObj> list, float maxRange)
    {
        return GetNearest(obj.position, list, maxRange, obj.sid);
    }

    /// <summary>
    /// The living fighter of the list nearest to pos within maxRange, or null.
    /// </summary>
    public static BaseFightObj GetNearestObj(Vector3 pos, Dictionary<int, BaseFightObj> list, float maxRange)
    {
        return GetNearest(pos, list, maxRange, 0);
    }

    private static BaseFightObj GetNearest(Vector3 pos, Dictionary<int, BaseFightObj> list, float maxRange, int excludeSid)
    {
        BaseFightObj nearest = null;
        float best = maxRange;
        foreach (BaseFightObj other in list.Values)
        {
            if (other == null || other.IsDeath() || other.sid == excludeSid)
            {
                continue;
            }
            float distance = Vector3.Distance(pos.SetY(0), other.position.SetY(0));
            if (distance <= best)
            {
                best = distance;
                nearest = other;
            }
        }
        return nearest;
    }

    /// <summary>
    /// The walkable point nearest to dest on the way from start. The scene has no navigation mesh
    /// here, so every point is walkable: dest itself, kept at start's height unless keepY.
    /// </summary>
    public static Vector3 GetNavMeshNearestPos(Vector3 start, Vector3 dest, bool keepY = true)
    {
        return keepY ? dest : dest.SetY(start.y);
    }
}
