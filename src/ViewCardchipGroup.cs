using UnityEngine;

/// <summary>
/// A card chip shown large: the card's icon in the chip frame of its quality, with no model.
/// </summary>
public class ViewCardchipGroup : ViewGroup
{
    UISprite icon;
    UISprite frame;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        icon = _parent.GetChildControl<UISprite>("Spt_Icon");
        frame = _parent.GetChildControl<UISprite>("Spt_Quality");
    }

    public override void SetCardGroupValue(CardInfo _card, BaseWindow _window)
    {
        sid = _card != null ? _card.sId : 0;
        RefIcon.SetSprite(icon, _card != null ? RefModel.GetModel(_card.cardData.ModelID).GetIconID() : string.Empty);
        RefIcon.SetSprite(frame, _card != null ? PluginSingleton<GeneralDefine>.Instance.GetChipQualityIcon(_card.quality) : string.Empty);
    }
}
