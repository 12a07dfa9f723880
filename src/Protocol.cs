/// <summary>
/// Major ids: LOGIN is the account server's group (241), GUILD_TD the guild tower defence (18), CARD_STUDY the group of the share reward (19, make_C1304).
/// </summary>
public enum Protocol
{
    GUILD_TD = 18,
    CARD_STUDY = 19,
    LOGIN = 241
}
