using UnityEngine;

/// <summary>
/// A card of the card list of the card detail window: the card cell with a red dot when the card
/// can grow (star, quality, runes …).
/// </summary>
public class UICardGroup : UIBaseCardGroup
{
    UISprite redTag;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        redTag = _parent.GetChildControl<UISprite>("Spt_RedTag");
    }

    public void ShowRedTag(bool _show)
    {
        redTag.gameObject.SetActive(_show);
    }
}
