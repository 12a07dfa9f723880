using UnityEngine;

/// <summary>
/// The inherit tab of the upgrade screen: the card that gives its growth and the card that
/// receives it, each chosen in InheritSelectHeroWindow, where a card chosen on one side is hidden
/// from the other.
/// </summary>
public class UpgradeInheritWindow : BaseWindowWrapper<UpgradeInheritWindow>
{
    CardInfo useCard;
    CardInfo receiveCard;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_SelectUse").onClick,
            () => BaseWindowWrapper<InheritSelectHeroWindow>.instance.OpenSelectUse());
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_SelectReceive").onClick,
            () => BaseWindowWrapper<InheritSelectHeroWindow>.instance.OpenSelectReceive());
    }

    /// <summary>Hides from the givers the card chosen to receive.</summary>
    public bool PredicateUseCard(CardInfo _card)
    {
        return receiveCard != null && _card.sId == receiveCard.sId;
    }

    /// <summary>Hides from the receivers the card chosen to give.</summary>
    public bool PredicateReceiveCard(CardInfo _card)
    {
        return useCard != null && _card.sId == useCard.sId;
    }

    public void SelectUseCard(CardInfo _card)
    {
        useCard = _card;
    }

    public void SelectReceiveCard(CardInfo _card)
    {
        receiveCard = _card;
    }
}
