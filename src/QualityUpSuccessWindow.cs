using UnityEngine;

/// <summary>
/// The card's rune quality-up result: its name at the new quality and its power.
/// </summary>
public class QualityUpSuccessWindow : PopupWindow<QualityUpSuccessWindow>
{
    UILabelEx cardName;
    UILabelEx power;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        cardName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
        power = uiPrefab.GetChildControl<UILabelEx>("Lbl_Power");
    }

    public void SetData(CardInfo _card)
    {
        cardName.text = PluginSingleton<GeneralDefine>.Instance.GetCardQualityColor(_card.quality) + _card.cardData.GetName() + BaseWindowWrapper<CardDetailWindow>.instance.GetCardQualityName(_card.quality);
        power.text = _card.GetCardPower(TeamType.Normal).ToString();
        DoOpen();
    }
}
