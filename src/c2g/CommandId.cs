namespace c2g
{
    /// <summary>
    /// Major ids: the player group (2; PLAYER_INFO and SystemInfo are both in it) and the balance arena (33).
    /// </summary>
    public enum CommandId
    {
        PLAYER_INFO = 2,
        SystemInfo = 2,
        BALANCE = 33
    }
}
