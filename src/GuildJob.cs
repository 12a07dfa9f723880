/// <summary>
/// A member's job in a guild (RefGuildJob.GuildJob).
/// </summary>
public enum GuildJob
{
    President = 1,
    VicePresident = 2,
    Member = 3,
}
