/// <summary>
/// Card quality steps (CardInfo.quality). The qualities come in bands that
/// CardDetailWindow.GetCardQualityName counts +1, +2 … within: 1–2, 3–5, 6–9 (the A band), 10–15, 16.
/// </summary>
public enum StarLv
{
    /// <summary>
    /// The A band's third step (+3): from it on a result slot shows the quality icon even for an
    /// awakened card.
    /// </summary>
    Star_A_3 = 9,
}
