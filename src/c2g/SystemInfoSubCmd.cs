namespace c2g
{
    /// <summary>
    /// Minor id of the card history update (2/74).
    /// </summary>
    public enum SystemInfoSubCmd
    {
        UPDATA_CARD_HISTORY = 74
    }
}
