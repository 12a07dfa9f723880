using UnityEngine;

/// <summary>
/// A monster of a stage: its portrait and name.
/// </summary>
public class UIMobGroup : UIGroup
{
    UISprite portrait;
    UILabelEx mobName;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        portrait = _parent.GetChildControl<UISprite>("Spt_Portrait");
        mobName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
    }

    /// <summary>Shows the monster; whether it is the boss is for the groups that mark it.</summary>
    public void SetGroupValue(RefCard _mob, bool _isBoss)
    {
        sid = _mob.ID;
        RefIcon.SetSprite(portrait, RefModel.GetModel(_mob.ModelID).GetIconID());
        mobName.text = _mob.GetName();
    }
}
