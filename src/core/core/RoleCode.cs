namespace core.core
{
    /// <summary>
    /// Minor id of the card draw reply S_DrawRandomCards (3/34) in MessageCateory.Role.
    /// </summary>
    public enum RoleCode
    {
        DrawRandomCardForClient = 34
    }
}
