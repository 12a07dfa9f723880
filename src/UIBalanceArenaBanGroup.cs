/*
 * Card slot for the balance arena ban screen, built on UITeamCardGroup. InitGroup first lets the
 * base class bind, then finds the name label, fate toggle and ban, new and free sprites by child
 * name. SetCardGroupValue fills the base view and then decorates it from BalanceArenaMgr's defend
 * team. It sets the check icon, the ban marker, a gray or white portrait, the new and weekly-free
 * badges and the fate toggle. Badge rules depend on one another, so the portrait color has to be
 * set before the new badge is decided.
 */
using UnityEngine;

public class UIBalanceArenaBanGroup : UITeamCardGroup
{
    public UILabelEx cardName;
    public UIToggle toggleFate;
    /// <summary>
    /// Copied from the card's BalanceArenaTeamfreeId on each non-null SetCardGroupValue.
    /// </summary>
    public int BalanceArenaFreeID;
    public CardInfo balanceCardInfo;
    /// <summary>
    /// 禁用标记
    /// </summary>
    public UISprite sptBan;
    /// <summary>
    /// 新卡
    /// </summary>
    public UISprite sptNew;
    /// <summary>
    /// 周免
    /// </summary>
    public UISprite sptFree;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        cardName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
        toggleFate = _parent.GetChildControl<UIToggle>("Tge_Fate");
        sptBan = _parent.GetChildControl<UISprite>("Spt_Ban");
        sptNew = _parent.GetChildControl<UISprite>("Spt_New");
        sptFree = _parent.GetChildControl<UISprite>("Spt_Free");
    }

    public override void SetCardGroupValue(CardInfo _card)
    {
        base.SetCardGroupValue(_card);
        // A null card returns after the base call, so the name and markers keep what they showed
        // before.
        if (_card == null)
        {
            return;
        }
        balanceCardInfo = _card;
        BalanceArenaFreeID = _card.BalanceArenaTeamfreeId;

        if (cardName != null)
        {
            cardName.text = _card.cardData.GetName();
        }

        //禁标记规则
        bool _isbBandFlag = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard != null && PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.recordFordidCard.BalanceArenaTeamfreeId == card.BalanceArenaTeamfreeId;
        // A card counts as banned when the defend team's recorded forbidden card has the same
        // BalanceArenaTeamfreeId. The check icon shows when the card's sId is in the defend team,
        // but a ban clears it again, so the ban wins.
        SetCheckSprite(PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.IsExistTeamBySid(card.sId) ? "SelectIcon" : string.Empty);

        if (_isbBandFlag)
        {
            SetCheckSprite(string.Empty);
        }
        // In forbid-selection mode only a same-member match grays the portrait. Otherwise a card
        // that IsCanNotSelect reports is grayed as well.
        if (BaseWindowWrapper<BalanceArenaBanWindow>.instance.isSelectForbid)
        {
            portraitSprite.color = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.CheckSameMembers(card) ? Color.gray : Color.white;
        }
        else
        {
            portraitSprite.color = (PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.CheckSameMembers(card) || PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.IsCanNotSelect(card)) ? Color.gray : Color.white;
        }
        if (sptBan != null)
        {
            sptBan.gameObject.SetActive(_isbBandFlag);
        }

        // New badge needs all four: the id is absent from NewUnLockCardBalanceIDList, isUnlockCard
        // is true, the portrait is not gray, and the card is not banned.
        bool _isbNewFlag = (!PluginSingleton<BalanceArenaMgr>.Instance.NewUnLockCardBalanceIDList.ContainsKey(card.BalanceArenaTeamfreeId) 
            && PluginSingleton<BalanceArenaMgr>.Instance.isUnlockCard(card.BalanceArenaTeamfreeId) && portraitSprite.color != Color.gray && !_isbBandFlag);
        if (sptNew != null)
        {
            sptNew.gameObject.SetActive(_isbNewFlag);
        }
        bool _isbFreeFlag = PluginSingleton<BalanceArenaMgr>.Instance.isWeekFreeCard(card.BalanceArenaTeamfreeId);
        // The free badge is hidden whenever the new badge shows, so at most one of the two is
        // visible.
        if (sptFree != null)
        {
            sptFree.gameObject.SetActive(_isbFreeFlag && !_isbNewFlag);
        }

        if (toggleFate != null)
        {
            toggleFate.value = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam.CheckWillOpenFate(card);
        }
    }
}
