/// <summary>
/// A card's quality above the first (1, no suffix), one step a member: its suffix after the name
/// (CardDetailWindow.GetCardQualityName).
/// </summary>
public enum CardQuality_NewType
{
    CardQuality_Blue = 2,
    CardQuality_Purple,
    CardQuality_Orange,
    CardQuality_Max,
    CardQuality_Ten,
    CardQuality_Twe,
    CardQuality_Tfh,
    CardQuality_Tsi,
    CardQuality_Tsi1,
    CardQuality_Twt,
    CardQuality_Twt1,
    CardQuality_Tfo,
    CardQuality_Tfofe,
    CardQuality_Tsi2,
    CardQuality_Fte,
}
