namespace c2g
{
    /// <summary>
    /// Minor id of the money update (2/3).
    /// </summary>
    public enum PlayerInfoSubCmd
    {
        UPDATE_MONEY = 3
    }
}
