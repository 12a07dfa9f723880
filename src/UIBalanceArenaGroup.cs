using UnityEngine;

/// <summary>
/// A card of the balance arena attack list: the list card with the marks of a card the opponent
/// banned, a newly unlocked card and a card free this week.
/// </summary>
public class UIBalanceArenaGroup : UIChangeTeamGroup
{
    public CardInfo balanceCardInfo;
    public GameObject sptBan;
    public UISprite sptNew;
    public UISprite sptFree;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        sptBan = _parent.GetChildControl<Transform>("Spt_Ban").gameObject;
        sptNew = _parent.GetChildControl<UISprite>("Spt_New");
        sptFree = _parent.GetChildControl<UISprite>("Spt_Free");
    }

    public override void SetCardGroupValue(CardInfo _card)
    {
        base.SetCardGroupValue(_card);
        balanceCardInfo = _card;
        if (_card == null)
        {
            return;
        }
        BalanceArenaMgr mgr = PluginSingleton<BalanceArenaMgr>.Instance;
        CardInfo banned = mgr.enemyInfo.defendTeam.forbidCard;
        bool isBan = banned != null && banned.BalanceArenaTeamfreeId == _card.BalanceArenaTeamfreeId;
        sptBan.SetActive(isBan);
        bool isNew = !isBan && mgr.isUnlockCard(_card.BalanceArenaTeamfreeId) && !mgr.NewUnLockCardBalanceIDList.ContainsKey(_card.BalanceArenaTeamfreeId);
        sptNew.gameObject.SetActive(isNew);
        sptFree.gameObject.SetActive(!isNew && mgr.isWeekFreeCard(_card.BalanceArenaTeamfreeId));
        SetCheckSprite(mgr.myInfo.attackTeam.IsExistTeamBySid(_card.sId) ? "SelectIcon" : string.Empty);
        toggleFate.value = mgr.myInfo.attackTeam.CheckWillOpenFate(_card);
    }
}
