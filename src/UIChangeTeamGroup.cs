using UnityEngine;

/// <summary>
/// A card of the list the team is picked from: the team card with its name and the fate mark
/// (lit when the card would open a fate with the team).
/// </summary>
public class UIChangeTeamGroup : UITeamCardGroup
{
    public UILabelEx cardName;
    public UIToggle toggleFate;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        cardName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
        toggleFate = _parent.GetChildControl<UIToggle>("Tge_Fate");
    }

    public override void SetCardGroupValue(CardInfo _card)
    {
        base.SetCardGroupValue(_card);
        cardName.text = _card != null ? _card.cardData.GetName() : string.Empty;
    }
}
