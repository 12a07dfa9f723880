/// <summary>
/// The animation states of an actor.
/// </summary>
public enum StateName
{
    Idle,
    Run,
    Attack,
    Critical,
    Skill,
    Wound,
    Death,
    Victory,
    BeHit_Back,
    ChargeForward,
    SpecChargeForward,
    DUANXING_ATTACK,
    YUANXING_ATTACK,
}
