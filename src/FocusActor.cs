//玩家控制的角色
public class FocusActor : Singleton<FocusActor>
{
    private Actor target = null;
    public Actor Target
    {
        get { return target; }
        set { SetTarget(value); }
    }

    #region Set
    /// <summary>
    /// The target is stored before the checks, so null and tower-defense targets are kept without
    /// moving the camera.
    /// </summary>
    public void SetTarget(Actor _target)
    {
        target = _target;

        if (target == null)
        {
            return;
        }

        // In tower defense the camera is left as it is; CurDungeon may be null outside a dungeon.
        if (Singleton<DungeonMgr>.Instance.CurDungeon != null && Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.DT_TOWER_DEFENSE)
        {
            return;
        }

        OrbitFollowCameraCtrl.inst.SetTraceTarget(_target.transform, true);
    }
    #endregion
}
