/// <summary>
/// The kind of an attack: the slot of the cast skill (AT_*) and the animation kinds the views play.
/// </summary>
public enum AttackType
{
    AT_NORMAL,
    AT_ACTIVE,
    AT_EXTRAACTIVE,
    // The first passive skill, used as the bonus attack.
    AT_ADDNORMAL,
    AT_PASSIVE,
    AttackThree,
    Crit,
    SuitSkill,
    TeamSkill,
    ChargeSkill,
    ChargeAtNormal,
    // A short-range (melee) warning before an attack; every other warning is long-range.
    DUANXING,
}
