/// <summary>
/// How one hit landed: the model sets it on AttackResultInfo and the views show it.
/// </summary>
public enum AttackResult
{
    HIT,
    CRITICAL,
    DODGE,
    PARRY,
    // A dodge that the attacker's precision cancelled.
    INVAILD_DODGE,
    // The hit did nothing: immunity, element immunity or a holy shield.
    DANGER,
    // A buff the target is immune to.
    ImmuneBuff,
    // Damage returned to the attacker.
    Rebound,
    Backhit,
    // The target was already dead (a saved HP of 0).
    DEAD,
}
