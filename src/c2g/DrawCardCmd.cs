namespace c2g
{
    /// <summary>
    /// Minor id of the card draw reply S_DrawRandomCards (3/34).
    /// </summary>
    public enum DrawCardCmd
    {
        DRAW_CMD_DRAW_RANDOM_CARD_S = 34
    }
}
