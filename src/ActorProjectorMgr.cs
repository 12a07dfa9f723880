/*
 * Creates and tracks the marks shown for actors in a fight. Each mark is a new GameObject built by
 * Mark, placed at its actor's origin and scaled to the given radius. The boss ring, target lock
 * and boss arrow each keep one object: setting a new one first hides the old one. Coins, potions
 * and energy collect in lists until the matching hide-all call. Hiding only deactivates an object;
 * nothing here destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The marks projected on the fight ground and over actors: side rings, the leader and boss rings,
/// run dust, flying coins and potions, the target lock and outline, the arrow to the boss. Each mark
/// is an object of its own.
/// </summary>
public static class ActorProjectorMgr
{
    public static Shader alphaShader = new Shader();
    // The sid of the locked target (0: none).
    public static int targetSid;
    public static Transform PreCastFlash = new GameObject("PreCastFlash").transform;

    private static GameObject bossRing;
    private static GameObject targetLock;
    private static GameObject pointToBoss;
    private static readonly List<GameObject> goldCoins = new List<GameObject>();
    private static readonly List<GameObject> bloods = new List<GameObject>();

    /// <summary>
    /// Scale is the diameter on x and z and 1 on y; for example, radius 1.5 gives (3, 1, 3). With a
    /// null parent, the mark stays at the scene root at the position it was created with.
    /// </summary>
    private static GameObject Mark(string name, GameObject parent, float radius)
    {
        GameObject mark = new GameObject(name);
        if (parent != null)
        {
            mark.transform.parent = parent.transform;
            mark.transform.localPosition = Vector3.zero;
        }
        mark.transform.localScale = new Vector3(radius * 2, 1, radius * 2);
        return mark;
    }

    public static GameObject GetLeaderRing(GameObject go, float radius)
    {
        return Mark("LeaderRing", go, radius);
    }

    public static GameObject GetAttackerRing(GameObject go, float radius)
    {
        return Mark("AttackerRing", go, radius);
    }

    public static GameObject GetDefenderRing(GameObject go, float radius)
    {
        return Mark("DefenderRing", go, radius);
    }

    public static GameObject GetBossRing(GameObject go, float radius)
    {
        // Only one boss ring is tracked, so the previous one is deactivated before the new one is
        // made.
        HideBossRing();
        bossRing = Mark("BossRing", go, radius);
        return bossRing;
    }

    public static GameObject GetRunDust(GameObject go)
    {
        return Mark("RunDust", go, 0.5f);
    }

    public static void HideAttackerRing(GameObject ring)
    {
        Hide(ring);
    }

    public static void HideDefenderRing(GameObject ring)
    {
        Hide(ring);
    }

    public static void HideBossRing()
    {
        Hide(bossRing);
        bossRing = null;
    }

    private static void Hide(GameObject go)
    {
        if (go != null)
        {
            go.SetActive(false);
        }
    }

    public static GameObject GetGoldCoin()
    {
        GameObject coin = Mark("GoldCoin", null, 0.5f);
        coin.AddComponent<GoldCoinCtrl>();
        goldCoins.Add(coin);
        return coin;
    }

    public static GameObject GetBlood()
    {
        GameObject blood = Mark("Blood", null, 0.5f);
        blood.AddComponent<BloodCtrl>();
        bloods.Add(blood);
        return blood;
    }

    public static GameObject GetEnergy()
    {
        GameObject energy = Mark("Energy", null, 0.5f);
        // Energy uses the same BloodCtrl component and list as blood, so HideAllBlood hides it
        // too.
        energy.AddComponent<BloodCtrl>();
        bloods.Add(energy);
        return energy;
    }

    public static void HideAllGoldCoin()
    {
        // The list is cleared after hiding, so these objects are no longer reachable from here.
        goldCoins.ForEach(Hide);
        goldCoins.Clear();
    }

    public static void HideAllBlood()
    {
        bloods.ForEach(Hide);
        bloods.Clear();
    }

    public static void SetTargetLock(BaseObject obj)
    {
        HideTargetLock();
        // obj must not be null: its gameObject and sid are read without a check.
        targetLock = Mark("TargetLock", obj.gameObject, 0.5f);
        targetSid = obj.sid;
    }

    public static void HideTargetLock()
    {
        Hide(targetLock);
        targetLock = null;
        targetSid = 0;
    }

    /// <summary>
    /// Outlines the target: changes nothing the game reads.
    /// </summary>
    public static void SetTargetOutLine(BaseObject obj)
    {
    }

    public static void SetPointToBoss(GameObject from, GameObject to)
    {
        HidePointToBoss();
        pointToBoss = Mark("PointToBoss", from, 0.5f);
        // The arrow is attached to the from object, follows it, and points at to.
        PointToBoss arrow = pointToBoss.AddComponent<PointToBoss>();
        arrow.followTarget = from;
        arrow.pointTarget = to;
    }

    public static void HidePointToBoss()
    {
        Hide(pointToBoss);
        pointToBoss = null;
    }
}
