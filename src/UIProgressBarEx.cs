/// <summary>The game's progress bar: a UIProgressBar with the label that shows its value in words.</summary>
public class UIProgressBarEx : UIProgressBar
{
    UILabelEx caption;

    /// <summary>The label on or under the bar.</summary>
    public UILabelEx content
    {
        get { return caption ?? (caption = GetComponentInChildren<UILabelEx>()); }
    }
}
