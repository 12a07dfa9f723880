using UnityEngine;

/// <summary>
/// The fate light under a team slot: lit when the slot's card has a fate with another member of
/// the team, and flashing while the card being added would open a fate with it.
/// </summary>
public class UIFateLightGroup : UIGroup
{
    GameObject light;
    GameObject newLight;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        light = _parent.GetChildControl<Transform>("Spt_Light").gameObject;
        newLight = _parent.GetChildControl<Transform>("Spt_NewLight").gameObject;
    }

    public void SetCardGroupValue(CardInfo _card, UIBaseCardGroup _addCard, CardTeamData _team)
    {
        sid = _card != null ? _card.sId : 0;
        light.SetActive(_card != null && _team.CheckWillOpenFate(_card));
        CardInfo added = _addCard != null ? _addCard.card : null;
        newLight.SetActive(_card != null && added != null && added.sId != _card.sId
            && (_card.cardData.FateID.Contains(added.cardData.ID) || added.cardData.FateID.Contains(_card.cardData.ID)));
    }
}
