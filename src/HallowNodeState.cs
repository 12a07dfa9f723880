/// <summary>
/// How a hallow node shows: locked (its previous node is below the level it needs), ready to
/// activate (level 0), upgradable, or at its top level.
/// </summary>
public enum HallowNodeState
{
    LOCK = 0,
    CAN_ACTIVE = 1,
    UPGRADE = 2,
    MAX = 3,
}
