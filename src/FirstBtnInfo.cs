/// <summary>
/// What the main city's first-buy button offers: the first purchase, or its reward once bought.
/// </summary>
public enum FirstBtnInfo
{
    firstBuyType,
    fstBuyFinishType,
}
