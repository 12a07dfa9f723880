/// <summary>
/// The kinds of activity record the client keeps a day at a time (what the player has seen).
/// </summary>
public enum DaysType
{
    Gift = 1,
}
