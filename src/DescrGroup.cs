/*
 * Shows a before value and a current value in the Lbl_Start and Lbl_End labels of a UI object;
 * InitGroup must run before SetGroupValue.
 */
using UnityEngine;

public class DescrGroup : UIGroup
{
    public UILabelEx fromValue;
    public UILabelEx toValue;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        fromValue = parent.GetChildControl<UILabelEx>("Lbl_Start");
        toValue = parent.GetChildControl<UILabelEx>("Lbl_End");
    }

    public void SetGroupValue(string _before, string _now)
    {
        fromValue.text = _before;
        toValue.text = _now;
    }
}
