using UnityEngine;

/// <summary>
/// The ladder arena level reached, from the level before; the result screen goes on when it closes.
/// </summary>
public class ChangeLadderGradeWindow : PopupWindow<ChangeLadderGradeWindow>
{
    public void BeginGradeChange(int _pre, int _cur)
    {
        uiPrefab.GetChildControl<UILabelEx>("Lbl_Content").text = _pre + " > " + _cur;
        DoOpen();
    }
}
