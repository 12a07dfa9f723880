using UnityEngine;

/// <summary>
/// A tip of text only; its label may be written while it shows (tipsLabel).
/// </summary>
public class FontToolTips : ToolTips<FontToolTips>
{
    public readonly UILabelEx tipsLabel;

    public FontToolTips()
    {
        tipsLabel = tips.GetChildControl<UILabelEx>("Lbl_Tips");
    }

    /// <summary>Shows the text at the target; no target hides the tip.</summary>
    public void ShowTips(GameObject _target, string _text, UIWidget.Pivot _pivot)
    {
        tipsLabel.text = _text;
        ShowAt(_target, _pivot);
    }

    /// <summary>Shows the tip at the target with the text its label holds.</summary>
    public void ShowTips(GameObject _target, UIWidget.Pivot _pivot)
    {
        ShowAt(_target, _pivot);
    }
}
