using UnityEngine;

/// <summary>
/// The fate draw page of the activity host: the hero picked in FateSelectHeroWindow (its button
/// opens it; the pick is told with FATE_UPDATE_SELECT_HERO), the draws left (12/176) and the
/// awards the draw offers with that hero (12/173, asked for on the pick).
/// </summary>
public class ActivityFate : ActivitySubWindow
{
    UILabelEx heroName;
    UILabelEx remain;
    RowList awards;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        heroName = uiPrefab.GetChildControl<UILabelEx>("Lbl_HeroName");
        remain = uiPrefab.GetChildControl<UILabelEx>("Lbl_Remain");
        awards = new RowList(uiPrefab, "UISv_Award/Panel/UIGrid/Prefab_Award");
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_SelectHero").onClick, BaseWindowWrapper<FateSelectHeroWindow>.Open);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        WinMsg.RegisterMsg(WinMsgType.FATE_UPDATE_SELECT_HERO, OnSelectHero);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(12, 173, OnFateAwardList);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(12, 176, OnFateDrawInfo);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        WinMsg.UnregisterMsg(WinMsgType.FATE_UPDATE_SELECT_HERO, OnSelectHero);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(12, 173, OnFateAwardList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(12, 176, OnFateDrawInfo);
    }

    protected override void Refresh()
    {
        CardInfo hero = BaseWindowWrapper<FateSelectHeroWindow>.instance.CurrentCard;
        heroName.text = hero != null ? hero.cardData.GetName() : GameMessage.GetLang("FateDrawSelectHero");
        remain.text = GameMessage.GetLang("FateDrawRemainTime", PluginSingleton<ActivityMgr>.Instance.remainDrawNum);
    }

    void OnSelectHero(params object[] _objs)
    {
        Refresh();
    }

    void OnFateDrawInfo(CrystalNetClient.NetworkPacket _msg)
    {
        Refresh();
    }

    void OnFateAwardList(CrystalNetClient.NetworkPacket _msg)
    {
        awards.ShowRewards(RefReward.GetRewardList(_msg.GetPacketData<c2g.S_RequestFateAwardList.data>().prize));
        Refresh();
    }
}
