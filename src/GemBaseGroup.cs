using UnityEngine;

/// <summary>
/// A gem of a gem list: its icon (icon id "Gem_" + the gem's id) and level, marked when the card
/// the list is shown against wears it.
/// </summary>
public class GemBaseGroup : UIGroup
{
    public GemInfo gem;
    UISprite icon;
    UILabelEx level;
    GameObject equipped;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
        icon = _parent.GetChildControl<UISprite>("Spt_Icon");
        level = _parent.GetChildControl<UILabelEx>("Lbl_Lv");
        equipped = _parent.GetChildControl<Transform>("Spt_Equip").gameObject;
    }

    public void SetGroup(GemInfo _gem, CardInfo _card)
    {
        gem = _gem;
        sid = _gem.gemSid;
        RefIcon.SetSprite(icon, "Gem_" + _gem.gemId);
        level.text = _gem.level.ToString();
        equipped.SetActive(_card != null && _gem.cardSid == _card.sId);
    }
}
