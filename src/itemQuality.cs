/// <summary>
/// The quality of a thing on the colour scale of GeneralDefine.GetQualityColorString (0 white,
/// 1 green, 2 blue, 3 purple, 4 orange, 5 red).
/// </summary>
public enum itemQuality
{
    /// <summary>
    /// The top quality, shown in red: the balance arena's weekly free "red heroes".
    /// </summary>
    GOLD = 5,
}
