/// <summary>
/// Where today's world boss fight stands: not begun yet, running, or over for today.
/// </summary>
public enum WorldBossState
{
    Prepare,
    Fighting,
    Over,
}
