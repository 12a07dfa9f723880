/// <summary>The game's button: a UIButton with its caption label.</summary>
public class UIButtonEx : UIButton
{
    UILabelEx caption;

    /// <summary>The label on or under the button.</summary>
    public UILabelEx content
    {
        get { return caption ?? (caption = GetComponentInChildren<UILabelEx>()); }
    }
}
