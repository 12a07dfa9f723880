/// <summary>
/// Minor ids of the guild war finals replies (major MessageType.GUILD_FINAL_START).
/// </summary>
public enum S2C_GuildFinalsS
{
    S_GuildFinals_QueryMatchInfo = 80,
    S_GuildFinals_BattlefieldInfo = 81
}
