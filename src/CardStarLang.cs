/// <summary>
/// A card's star language (CardInfo.starLangInfo, opened from the card detail in MaxStarWindow).
/// </summary>
public class CardStarLang
{
    /// <summary>
    /// Whether the star language screen has been set up since login; a new login clears it.
    /// </summary>
    public static bool InitWin;
}
