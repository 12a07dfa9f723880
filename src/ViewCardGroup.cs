using UnityEngine;

/// <summary>
/// A card shown large with its name and stars; the model plays its show animation on showing
/// when defaultAnim is set.
/// </summary>
public class ViewCardGroup : ViewGroup
{
    public bool defaultAnim;
    public UISprite[] spriteAvatarStar = new UISprite[PluginSingleton<GeneralDefine>.Instance.MaxCardStarLevel];
    UILabelEx cardName;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        cardName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
        for (int i = 0; i < spriteAvatarStar.Length; i++)
        {
            spriteAvatarStar[i] = _parent.GetChildControl<UISprite>("Spt_Star/Spt_Star" + (i + 1));
        }
    }

    public override void SetCardGroupValue(CardInfo _card, BaseWindow _window)
    {
        ShowModel(_card, _window != null ? _window.Depth + 1 : avatar.depth, defaultAnim);
        cardName.text = _card != null ? _card.cardData.GetName() : string.Empty;
        for (int i = 0; i < spriteAvatarStar.Length; i++)
        {
            spriteAvatarStar[i].gameObject.SetActive(_card != null && i < _card.starLevel);
        }
    }
}
