using UnityEngine;

/// <summary>
/// A card of a team: the card cell with the card's fight power in the team it stands in.
/// </summary>
public class UITeamCardGroup : UIBaseCardGroup
{
    UILabelEx power;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        power = _parent.GetChildControl<UILabelEx>("Lbl_Power");
    }

    /// <summary>The team the card stands in: its power counts that team's additions.</summary>
    public void SetTeamType(TeamType _type)
    {
        power.text = card != null ? card.GetCardPower(_type).ToString() : string.Empty;
    }

    protected override void ClearGroup()
    {
        base.ClearGroup();
        power.text = string.Empty;
    }
}
