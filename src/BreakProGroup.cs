using UnityEngine;

/// <summary>
/// A row of a card's breakthroughs: what one breakthrough gave (a skill, or an attribute and its
/// value); without one, the card's next breakthrough.
/// </summary>
public class BreakProGroup : UIGroup
{
    UISprite icon;
    UILabelEx desc;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        icon = _parent.GetChildControl<UISprite>("Spt_Icon");
        desc = _parent.GetChildControl<UILabelEx>("Lbl_Desc");
    }

    public void SetGroupValue(CardInfo _card, CardBreakInfo _info)
    {
        sid = _info != null ? _info.bId : 0;
        RefIcon.SetSprite(icon, _info != null && _info.refSkill != null ? _info.refSkill.IconId : string.Empty);
        desc.text = _info != null ? GetBreakText(_info) : GameMessage.GetLang("NextBreak", _card.breakOrder + 1);
    }

    /// <summary>What a breakthrough gave: the skill's name, or the attribute's name and "+value".</summary>
    public static string GetBreakText(CardBreakInfo _info)
    {
        return _info.refSkill != null ? _info.refSkill.GetSkillName() : RefUniformItem.GetAttributeName(_info.buffType) + " +" + _info.proValue;
    }
}
