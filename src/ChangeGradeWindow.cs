using UnityEngine;

/// <summary>
/// The arena grade reached, from the grade before; the result screen goes on when it closes.
/// </summary>
public class ChangeGradeWindow : PopupWindow<ChangeGradeWindow>
{
    public void BeginGradeChange(int _pre, int _cur)
    {
        uiPrefab.GetChildControl<UILabelEx>("Lbl_Content").text = _pre + " > " + _cur;
        DoOpen();
    }
}
