using UnityEngine;

/// <summary>
/// A breakthrough a card has (what it gave); null hides the row.
/// </summary>
public class UIBreakAttrGroup : UIGroup
{
    UILabelEx desc;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        desc = _parent.GetChildControl<UILabelEx>("Lbl_Desc");
    }

    public void SetGroup(CardBreakInfo _info)
    {
        sid = _info != null ? _info.bId : 0;
        parent.SetActive(_info != null);
        desc.text = _info != null ? BreakProGroup.GetBreakText(_info) : string.Empty;
    }
}
