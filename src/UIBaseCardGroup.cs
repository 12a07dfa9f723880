using UnityEngine;

/// <summary>
/// A card's cell: its portrait, quality frame and level, and a check mark that lists set on the
/// cells they picked. A null card shows an empty cell.
/// </summary>
public class UIBaseCardGroup : UIGroup
{
    public CardInfo card;
    public UISprite portraitSprite;
    public UISprite qualitySprite;
    public UILabelEx cardLevel;
    public UISprite checkedSprite;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        portraitSprite = _parent.GetChildControl<UISprite>("Spt_Portrait");
        qualitySprite = _parent.GetChildControl<UISprite>("Spt_Quality");
        cardLevel = _parent.GetChildControl<UILabelEx>("Lbl_Lv");
        checkedSprite = _parent.GetChildControl<UISprite>("Spt_Check");
    }

    public virtual void SetCardGroupValue(CardInfo _card)
    {
        card = _card;
        if (_card == null)
        {
            ClearGroup();
            return;
        }
        sid = _card.sId;
        RefIcon.SetSprite(portraitSprite, RefModel.GetModel(_card.cardData.ModelID).GetIconID());
        RefIcon.SetSprite(qualitySprite, PluginSingleton<GeneralDefine>.Instance.GetCardQualityIcon(_card.quality));
        cardLevel.text = _card.level.ToString();
    }

    /// <summary>Shows the icon as the cell's check mark; an empty id takes the mark away.</summary>
    public void SetCheckSprite(string _iconId)
    {
        RefIcon.SetSprite(checkedSprite, _iconId);
        checkedSprite.gameObject.SetActive(!string.IsNullOrEmpty(_iconId));
    }

    protected override void ClearGroup()
    {
        base.ClearGroup();
        card = null;
        RefIcon.SetSprite(portraitSprite, string.Empty);
        RefIcon.SetSprite(qualitySprite, string.Empty);
        cardLevel.text = string.Empty;
        SetCheckSprite(string.Empty);
    }
}
