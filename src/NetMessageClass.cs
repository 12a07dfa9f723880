/// <summary>
/// Major id of the login replies: the account server's group.
/// </summary>
public enum NetMessageClass
{
    ksMsgC2SAndS2C = 241
}
