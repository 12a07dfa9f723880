using UnityEngine;

/// <summary>
/// A tip in the middle of the screen that fades after a moment; a new tip replaces the one shown.
/// </summary>
public class CenterTipsWindow : TimedWindow<CenterTipsWindow>
{
    UILabelEx content;

    public CenterTipsWindow() : base(2f)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        content = uiPrefab.GetChildControl<UILabelEx>("Lbl_Content");
    }

    public void AddFadeTips(Color _color, string _tips)
    {
        content.color = _color;
        content.text = _tips;
        DoOpen();
    }
}
