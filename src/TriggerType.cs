/// <summary>
/// What starts a tutorial step once the one before it has ended (RefTeach.TriggerType).
/// </summary>
public enum TriggerType
{
    // At once.
    SmallTerm = 0,
    // After TriggerParam milliseconds.
    Timer = 1,
    // When the fight pauses.
    OutOfBattle = 2,
    // When a fighter dies.
    Die = 3,
}
