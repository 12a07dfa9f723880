/// <summary>
/// Major id of the guild war finals (10).
/// </summary>
public enum MessageType
{
    GUILD_FINAL_START = 10
}
