/// <summary>
/// What ends a tutorial step (RefTeach.EndType).
/// </summary>
public enum EndType
{
    // The player clicks the step.
    None = 0,
    // The step ends at once and the next one follows its own trigger.
    BigTerm = 2,
    // The boss starts casting.
    SkillStart = 3,
    // A helper stops moving.
    MoveEnd = 4,
}
