/*
 * Wraps a skill row's icon, name label and level label, found by child name once at construction.
 */
using UnityEngine;

/// <summary>
/// A skill: its icon, name and level.
/// </summary>
public class SkillGroup : UIGroup
{
    UISprite icon;
    UILabelEx skillName;
    UILabelEx level;

    public SkillGroup(GameObject _parent)
    {
        InitGroup(_parent);
    }

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        icon = _parent.GetChildControl<UISprite>("Spt_Icon");
        skillName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
        level = _parent.GetChildControl<UILabelEx>("Lbl_Lv");
    }

    public void SetGroupValue(RefSkillInfo _skill, int _level)
    {
        // A null skill blanks all three, so one group can show an empty slot; the level shows only
        // with a skill.
        RefIcon.SetSprite(icon, _skill != null ? _skill.IconId : string.Empty);
        skillName.text = _skill != null ? _skill.GetSkillName() : string.Empty;
        level.text = _skill != null ? _level.ToString() : string.Empty;
    }
}
