using UnityEngine;

/// <summary>
/// The card's star-up result: its name, its new star count and its power.
/// </summary>
public class StarUpSuccessWindow : PopupWindow<StarUpSuccessWindow>
{
    UILabelEx cardName;
    UILabelEx star;
    UILabelEx power;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        cardName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");
        star = uiPrefab.GetChildControl<UILabelEx>("Lbl_Star");
        power = uiPrefab.GetChildControl<UILabelEx>("Lbl_Power");
    }

    public void CardStarUpSuccess(CardInfo _card)
    {
        cardName.text = _card.cardData.GetName();
        star.text = _card.starLevel.ToString();
        power.text = _card.GetCardPower(TeamType.Normal).ToString();
        DoOpen();
    }
}
