/// <summary>
/// The kind of an achievement (the achievement list groups them).
/// </summary>
public enum TaskType
{
    Achivement = 1,
    Level = 2,
    SkyArena = 3,
    BalanceArena = 4
}
