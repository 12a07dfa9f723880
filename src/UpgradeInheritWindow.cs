using UnityEngine;

/// <summary>
/// The inherit tab of the upgrade screen: the card that gives its growth and the card that
/// receives it, each chosen in InheritSelectHeroWindow, where a card chosen on one side is hidden
/// from the other. Its button sends the inherit (3/58); the reply opens the result.
/// </summary>
public class UpgradeInheritWindow : BaseWindowWrapper<UpgradeInheritWindow>
{
    CardInfo useCard;
    CardInfo receiveCard;
    UILabelEx useName;
    UILabelEx useLevel;
    UILabelEx receiveName;
    UILabelEx receiveLevel;
    UIButton inherit;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        useName = uiPrefab.GetChildControl<UILabelEx>("Lbl_UseName");
        useLevel = uiPrefab.GetChildControl<UILabelEx>("Lbl_UseLv");
        receiveName = uiPrefab.GetChildControl<UILabelEx>("Lbl_ReceiveName");
        receiveLevel = uiPrefab.GetChildControl<UILabelEx>("Lbl_ReceiveLv");
        inherit = uiPrefab.GetChildControl<UIButton>("Btn_Inherit");
        EventDelegate.Set(inherit.onClick, OnInherit);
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
        RefreshPicks();
    }

    public void SelectReceiveCard(CardInfo _card)
    {
        receiveCard = _card;
        RefreshPicks();
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 58, OnCardInherit);
        RefreshPicks();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 58, OnCardInherit);
    }

    void RefreshPicks()
    {
        useName.text = useCard != null ? useCard.cardData.GetName() : string.Empty;
        useLevel.text = useCard != null ? useCard.level.ToString() : string.Empty;
        receiveName.text = receiveCard != null ? receiveCard.cardData.GetName() : string.Empty;
        receiveLevel.text = receiveCard != null ? receiveCard.level.ToString() : string.Empty;
        inherit.isEnabled = useCard != null && receiveCard != null;
    }

    void OnInherit()
    {
        if (useCard != null && receiveCard != null)
        {
            Session.session.Send(make_C033a_CardInherit.Make(useCard.sId, receiveCard.sId));
        }
    }

    /// <summary>The receiving card (updated by the card replies before this one) in the result window.</summary>
    void OnCardInherit(CrystalNetClient.NetworkPacket _msg)
    {
        useCard = null;
        receiveCard = null;
        RefreshPicks();
        BaseWindowWrapper<UpgradeInheritEndWindow>.instance.OpenInheritResult(_msg.GetPacketData<c2g.S_CardInherit.data>());
    }
}
