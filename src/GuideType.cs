/// <summary>
/// How a guide step (RefGuide.GuideType) shows itself.
/// </summary>
public enum GuideType
{
    None = 0,
    // 需要定位指引: the step points at a widget (ClickWindow/ClickWidget).
    需要定位指引 = 1,
}
