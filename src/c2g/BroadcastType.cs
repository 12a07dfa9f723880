namespace c2g
{
    /// <summary>
    /// Major id of the guild broadcasts: the guild group (16).
    /// </summary>
    public enum BroadcastType
    {
        GuildBroadcast = 16
    }
}
