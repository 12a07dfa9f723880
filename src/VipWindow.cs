/*
 * Shows the player's VIP status and lets them browse the privilege page of each VIP level, with
 * that level's private gift bag and a button to buy it. OnInitUIControlLogic binds controls once.
 * OnPreOpen registers three server-message handlers and picks the starting level, and OnOpen
 * renders it through RefreshVipIntroduce, which fills the gift items and purchase button and then
 * calls RefreshVipInfo for the player's own progress header and RefreshVipDescInfo for the
 * privilege lines. showVipLevel is the level the arrows step from, and viewVip is the config row
 * last rendered. Gift items and description labels are pooled and reused, and surplus ones are
 * hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipWindow : BaseWindowWrapper<VipWindow>
{
    private UIButton buttonClose;
    private UIButton goShop;
    private UIButton buttonRecharge;

    private UILabelEx vipLevel;
    private UIProgressBarEx vipProgress;
    private UILabel progressBarLabel;
    private UILabelEx needCrystal;
    private UILabelEx nextVipLevel;
    private GameObject notMaxLevel;

    private UILabel vipPrivillgeTitleLabel;
    private UIScrollView infoScroll;
    private UIPanel infoPanel;
    private UITable vipInfoTable;
    private GameObject vipInfoGO;
    private UIButton buttonReceive;
    private UILabel vipGiftDescLabel;
    private UILabel receiveLabel;
    private UITable giftTable;
    private UIScrollView giftScroll;
    private UIPanel giftPanel;

    /// <summary>
    /// Config row of the page last rendered, written only by RefreshVipIntroduce. BuyVipGiftBag and
    /// the server handlers read it, so they depend on a page having been rendered first.
    /// </summary>
    private RefVIP viewVip;
    /// <summary>
    /// Level the left and right arrows step from. UIVipToggle.ChangeVipView renders a level without
    /// updating this field, so it can differ from viewVip.VIPLevel.
    /// </summary>
    private int showVipLevel;
    /// <summary>
    /// -1 means no specific level was requested. OpenWithVipLv sets it only for the duration of its
    /// DoOpen call.
    /// </summary>
    private int requestedVipLevel = -1;
    private UIButton buttonLeft;
    private UIButton buttonRight;

    /// <summary>
    /// Pool of reward item groups under giftTable. It grows when a gift has more rewards than any
    /// earlier one and never shrinks; surplus entries are only deactivated.
    /// </summary>
    private List<ItemGroup> giftList = new List<ItemGroup>();
    /// <summary>
    /// Maps a description row index to its label. AddVipDescInfoObject uses Count as the new key,
    /// so the keys are always 0..Count-1 with no gaps.
    /// </summary>
    private Dictionary<int,UILabel> vipInfoLabelDict = new Dictionary<int,UILabel>();

    protected override void OnInitCfg()
    {
        base.OnInitCfg();
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        // The string paths must match the prefab hierarchy. Each control is looked up once here
        // and reused for every later refresh.
        buttonClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        buttonRecharge = uiPrefab.GetChildControl<UIButton>("Btn_Recharge");
        EventDelegate.Add(buttonClose.onClick, DoClose);
        EventDelegate.Add(buttonRecharge.onClick, GotoRecharge);

        goShop = uiPrefab.GetChildControl<UIButton>("Btn_Buy");
        EventDelegate.Add(goShop.onClick, GoShop);

        buttonReceive = uiPrefab.GetChildControl<UIButton>("Btn_Receive");
        receiveLabel = uiPrefab.GetChildControl<UILabelEx>("Btn_Receive/Lbl_Content");

        vipLevel = uiPrefab.GetChildControl<UILabelEx>("Lbl_VipLevel");
        vipProgress = uiPrefab.GetChildControl<UIProgressBarEx>("UIPrg_Vip");
        progressBarLabel = uiPrefab.GetChildControl<UILabel>("UIPrg_Vip/Lbl_Content");
        needCrystal = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_RechargeMoreValue");
        nextVipLevel = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_NextLevel");
        // The whole Container_Info group, holding the crystals-needed and next-level labels.
        // RefreshVipInfo hides it when the player is at the max level.
        notMaxLevel = uiPrefab.GetChildControl<Transform>("Container_Info").gameObject;
        
        EventDelegate.Add(buttonReceive.onClick, BuyVipGiftBag);

        infoScroll = uiPrefab.GetChildControl<UIScrollView>("UISv_VipInfo/Panel");
        infoPanel = uiPrefab.GetChildControl<UIPanel>("UISv_VipInfo/Panel");
        vipInfoTable = uiPrefab.GetChildControl<UITable>("UISv_VipInfo/Panel/UIGrid");
        // Template row for privilege descriptions. It stays hidden, so clones made by
        // AddVipDescInfoObject start inactive until AddVipDescInfo activates them.
        vipInfoGO = uiPrefab.GetChildControl<UnityEngine.Transform>("UISv_VipInfo/Panel/Lbl_Introduce1").gameObject;
        vipInfoGO.SetActive(false);

        giftTable = uiPrefab.GetChildControl<UITable>("Container_Reward/UISv_Reward/Panel/UIGrid");
        giftScroll = uiPrefab.GetChildControl<UIScrollView>("Container_Reward/UISv_Reward/Panel");
        giftPanel = uiPrefab.GetChildControl<UIPanel>("Container_Reward/UISv_Reward/Panel");
        // Starts the gift pool empty, so RefreshVipIntroduce creates items lazily on first use.
        giftList.Clear();

        buttonLeft = uiPrefab.GetChildControl<UIButton>("Btn_Left");
        buttonRight = uiPrefab.GetChildControl<UIButton>("Btn_Right");
        vipGiftDescLabel = uiPrefab.GetChildControl<UILabel>("Container_Reward/Lbl_Explain");
        vipPrivillgeTitleLabel = uiPrefab.GetChildControl<UILabel>("UISv_VipInfo/Lbl_Title");


        EventDelegate.Add(buttonLeft.onClick, OnLeftButtonClick);
        EventDelegate.Add(buttonRight.onClick, OnRightButtonClick);

        subUIPanels.Add(infoPanel);
        subUIPanels.Add(giftPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Registered on pre-open and removed in OnPreClose, so the handlers only run while the
        // window is shown.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((ushort)ModuleType.CGPlayer, (ushort)c2g.CG_Player.ID.S_ChangeVipLevel, OnPlayerVipChange, false);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((ushort)ModuleType.CGPlayer, (ushort)c2g.CG_Player.ID.S_UpdateVIPInfo, OnUpdateVipInfo, false);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((ushort)ModuleType.CGPlayer, (ushort)c2g.CG_Player.ID.S_BuyVipPrivateGift, OnBuyVipGift, false);
        // The page defaults to the player's own rank unless OpenWithVipLv requested a level
        // before DoOpen.
        showVipLevel = requestedVipLevel >= 0 ? requestedVipLevel : PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel;
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // Renders the chosen page. This also refreshes the player's progress header and the
        // privilege list.
        RefreshVipIntroduce(showVipLevel);
        ShowPreVipGiftTip();
    }


  

    protected override void OnPreClose()
    {
        base.OnPreClose();

        // Mirrors the registrations in OnPreOpen. Without this, server updates would keep
        // refreshing a closed window.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((ushort)ModuleType.CGPlayer, (ushort)c2g.CG_Player.ID.S_ChangeVipLevel, OnPlayerVipChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((ushort)ModuleType.CGPlayer, (ushort)c2g.CG_Player.ID.S_UpdateVIPInfo, OnUpdateVipInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((ushort)ModuleType.CGPlayer, (ushort)c2g.CG_Player.ID.S_BuyVipPrivateGift, OnBuyVipGift);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// When the market window is already open, switches its tab to crystal packages and closes this
    /// window to return to it. Otherwise it opens the market directly on that tab.
    /// </summary>
    void GoShop()
    {
        if (ShopMarketWindow.instance.hasOpen)
        {
            ShopMarketWindow.instance.TogViewType = MarketTab.CrystalPackage;
            DoClose();
        }
        else
        {
            DefaultOpen.OpenMarketShopWindow(MarketTab.CrystalPackage);
        } 
    }

    /// <summary>
    /// Opens the window on a given level. Levels with no config row are ignored and the window is
    /// not opened. requestedVipLevel carries the level into OnPreOpen and is reset to -1 after
    /// DoOpen returns, so later plain opens fall back to the player's own rank.
    /// </summary>
    public void OpenWithVipLv(int _vipLv)
    {
        RefVIP vip = RefVIP.GetRefVIPInfo(_vipLv);
        if (vip == null)
        {
            return;
        }
        showVipLevel = _vipLv;
        requestedVipLevel = _vipLv;
        DoOpen();
        requestedVipLevel = -1;
    }

    /// <summary>
    /// Fills the header with the player's own rank, which is independent of the page being browsed.
    /// Example: current Amount 100, next Amount 300 and vipExp 160 give progress
    /// (160-100)/(300-100) = 0.3, label "160/300" and 300-160 = 140 crystals needed.
    /// </summary>
    private void RefreshVipInfo()
    {
        RefVIP playerVip = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();
        vipLevel.text=PluginSingleton<GeneralDefine>.Instance.GetVIPIcon(playerVip.VIPLevel);
        if (!playerVip.IsMaxLv)
        {
            RefVIP nextVipInfo = RefVIP.GetRefVIPInfo(playerVip.VIPLevel + 1);
            needCrystal.text = string.Format("{0}", nextVipInfo.Amount - PluginSingleton<PlayerInforMgr>.Instance.vipExp);
            nextVipLevel.text = PluginSingleton<GeneralDefine>.Instance.GetVIPIcon(nextVipInfo.VIPLevel);
            notMaxLevel.SetActive(true);
            NGUITools.SetActive(vipProgress.content.gameObject, true);
            RefVIP currentVipInfo = RefVIP.GetRefVIPInfo(playerVip.VIPLevel);
            RefVIP nextVip = RefVIP.GetRefVIPInfo(playerVip.VIPLevel + 1);
            // Experience at or below the current threshold shows an empty bar instead of a zero or
            // negative fraction. The float cast keeps the division from truncating.
            if (PluginSingleton<PlayerInforMgr>.Instance.vipExp > currentVipInfo.Amount)
            {
                vipProgress.value = (float)(PluginSingleton<PlayerInforMgr>.Instance.vipExp - currentVipInfo.Amount) / (nextVip.Amount-currentVipInfo.Amount);
            }
            else
            {
                vipProgress.value = 0;
            }
            
            
            progressBarLabel.text = string.Format("{0}/{1}", PluginSingleton<PlayerInforMgr>.Instance.vipExp, nextVip.Amount);
        }
        else
        {
            // At the max level there is no next threshold, so the bar content and the next-level
            // info are hidden.
            vipProgress.content.gameObject.SetActive(false);
            notMaxLevel.SetActive(false);
        }
    }

    /// <summary>
    /// Renders the page for _vipLevel: the arrow visibility, the gift items, the purchase button,
    /// and then the header and privilege list. It sets viewVip first because RefreshVipDescInfo and
    /// later handlers read it.
    /// </summary>
    private void RefreshVipIntroduce(int _vipLevel)
    {
        viewVip = RefVIP.GetRefVIPInfo(_vipLevel);
        buttonRight.gameObject.SetActive(!viewVip.IsMaxLv);
        // The left arrow depends on showVipLevel, not on _vipLevel, so it hides only when the
        // arrow position is level 0.
        buttonLeft.gameObject.SetActive((showVipLevel > 0));

        // This local list of rewards shadows the pooled field, which is reached through
        // this.giftList.
        List<RewardStruct> giftList = RefReward.GetRewardList(viewVip.PrivateGiftID);
        for (int i = 0; i < giftList.Count; i++)
        {
            ItemGroup item = null;
            // Grows the pool on demand. With 5 rewards and 3 pooled items, items 3 and 4 are
            // created under giftTable from the shared item prefab, and then every item is
            // reactivated and refilled.
            if (i >= this.giftList.Count)
            { 
                item = new ItemGroup();
                item.InitGroup(NGUITools.AddChild(giftTable.gameObject, Singleton<CommonControlMgr>.Instance.PrefabItem));
                this.giftList.Add(item);
            }
            item = this.giftList[i];
            item.parent.SetActive(true);
            item.SetGroupValue(giftList[i]);
            item.UseItemTips(UIWidget.Pivot.Top);
        }

        // Hides pool entries beyond this gift's reward count. With 5 pooled items and 2 rewards,
        // items 2 to 4 are hidden.
        for (int i = giftList.Count; i < this.giftList.Count; i++)
        {
            this.giftList[i].parent.SetActive(false);
        }

        // The table is laid out again after items change active state, and the scroll view returns
        // to its start.
        giftTable.Reposition();
        giftScroll.ResetPosition();
              
        // The gift can be bought only when the player's rank reaches showVipLevel and vipGiftState
        // for the level is false. Example: rank 3 viewing page 5 gives a disabled button with the
        // "not buy" text formatted with 5.
        if (PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel >= showVipLevel)
        {
            if (PluginSingleton<PlayerInforMgr>.Instance.vipGiftState[_vipLevel])
            {
                buttonReceive.isEnabled = false;
                receiveLabel.text =GameMessage.GetLang("VipPrivilegePurchased");
            }
            else
            {
                buttonReceive.isEnabled = true;
                receiveLabel.text = GameMessage.GetLang("VipPrivilegeBuy");
            }
        }
        else
        {
            buttonReceive.isEnabled = false;
            receiveLabel.text = string.Format(GameMessage.GetLang("VipPrivilegeNotBuy"), _vipLevel);
        }
        vipGiftDescLabel.text = string.Format(GameMessage.GetLang("VipPrivilegeGift"), _vipLevel);

        vipPrivillgeTitleLabel.text = string.Format(GameMessage.GetLang("VipPrivilege"), _vipLevel);


        // The header and list are refreshed on every page change so both stay in step with
        // viewVip.
        RefreshVipInfo();
        RefreshVipDescInfo();

    }

    /// <summary>
    /// Opens an NPC guide prompt when the player manager reports something that can be fetched.
    /// </summary>
    private void ShowPreVipGiftTip()
    {
        if (PluginSingleton<PlayerInforMgr>.Instance.CheckHasAnyFetch())
        {
            NpcGuideWindow.instance.OpenNpcGuide("ReceivePreVipGift");
        }
    }

    /// <summary>
    /// Lists the privilege lines of viewVip. Most lines appear only when the value differs from the
    /// level below; at level 0 preVip is null, so every such line appears. Rows are written to
    /// indices 0, 1, 2 and so on in the order of the calls below, which is also their display
    /// order.
    /// </summary>
    private void RefreshVipDescInfo()
    {
        if (viewVip == null)
        {
            return;
        }

        // Null for level 0, which makes every "preVip == null ||" test pass.
        RefVIP preVip = viewVip.VIPLevel > 0 ? RefVIP.GetRefVIPInfo(viewVip.VIPLevel - 1) : null;

        // All pooled labels are hidden and cleared first, so rows not written in this pass stay
        // hidden even when the new page has fewer lines.
        foreach (KeyValuePair<int,UILabel> kv in vipInfoLabelDict)
        {
            NGUITools.SetActive(kv.Value.gameObject, false);
            kv.Value.text = string.Empty;
        }
        // Index of the next row. Each row that is added increments it by one.
        int i = 0;

        #region 恼人的各种描述


        if (preVip == null || preVip.Amount != viewVip.Amount)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("VipRechargeAmount", viewVip.Amount, PluralUnit.CiShuSuffix)));
        }
        if (preVip == null || preVip.DailyFrequencyBuyEnergy != viewVip.DailyFrequencyBuyEnergy)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyFrequencyBuyEnergy", viewVip.DailyFrequencyBuyEnergy, PluralUnit.CiShu)));
        }
        if (preVip == null || preVip.DailyFrequencyBuyMoney != viewVip.DailyFrequencyBuyMoney)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyFrequencyBuyMoney", viewVip.DailyFrequencyBuyMoney, PluralUnit.CiShu)));
        }
        if (preVip == null || preVip.DailyReceiveActivityLimit != viewVip.DailyReceiveActivityLimit)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("DailyReceiveActivityLimit", viewVip.DailyReceiveActivityLimit));
        }
        if (preVip == null || preVip.EndlessRefreshCount != viewVip.EndlessRefreshCount)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("EndlessRefreshCount", viewVip.EndlessRefreshCount, PluralUnit.None)));
        }
        // For boolean privileges a line is added only when the flag is true. A change to false
        // adds nothing.
        if (preVip == null || preVip.ImmediateEndlessCleanSweep != viewVip.ImmediateEndlessCleanSweep)
        {
            if (viewVip.ImmediateEndlessCleanSweep)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("ImmediateEndlessCleanSweep"));
            }
            
        }
        if (preVip == null || preVip.DailyTrialLevelRepeatLimit != viewVip.DailyTrialLevelRepeatLimit)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyTrialLevelRepeatLimit", viewVip.DailyTrialLevelRepeatLimit, PluralUnit.CiShu)));
        }
        if (preVip == null || preVip.DailySecretStoreMaxRefresh != viewVip.DailySecretStoreMaxRefresh)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailySecretStoreMaxRefresh", viewVip.DailySecretStoreMaxRefresh, PluralUnit.None)));
        }
        if(preVip == null||preVip.DailyGoldStoreMaxRefresh!=viewVip.DailyGoldStoreMaxRefresh)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyGoldStoreMaxRefresh", viewVip.DailyGoldStoreMaxRefresh, PluralUnit.None)));
        }
        if (preVip == null || preVip.DailyEliteLevelResetRepeatLimit != viewVip.DailyEliteLevelResetRepeatLimit)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyEliteLevelResetRepeatLimit", viewVip.DailyEliteLevelResetRepeatLimit, PluralUnit.None)));
        }
        if (preVip == null || preVip.DailyHellLevelResetRepeatLimit != viewVip.DailyHellLevelResetRepeatLimit)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("DailyHellLevelResetRepeatLimit",viewVip.DailyHellLevelResetRepeatLimit));
        }
        if (preVip == null || preVip.FateDrawCardNumAdd!=viewVip.FateDrawCardNumAdd)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyFateDrawMaxTime",viewVip.FateDrawCardNumAdd,PluralUnit.XiaSuffix)));
        }
        // One gift line is always added. Levels above 0 use the PrivateGiftID text and level 0
        // uses the PrivateGiftVip1 text.
        if(viewVip.VIPLevel>0)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("PrivateGiftID", viewVip.VIPLevel));
        }
        else
        {
            AddVipDescInfo(i++, GameMessage.GetLang("PrivateGiftVip1", viewVip.VIPLevel));
        }
        // The auto-battle line depends on a version flag. It appears on the level 0 page and on
        // the page whose level equals VipOpenAutoBattleLevel.
        if (PluginSingleton<VersionMgr>.Instance.vipopenautobattle)
        {
            if (preVip == null || viewVip.VIPLevel == PluginSingleton<GeneralDefine>.Instance.VipOpenAutoBattleLevel)
            {
                AddVipDescInfo(i++, string.Format(GameMessage.GetLang("PrivilegeCanUseAotoFire")));
            }
        }
        if (preVip == null || preVip.PrivilegePhysicalDan != viewVip.PrivilegePhysicalDan)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("PrivilegePhysicalDan", viewVip.PrivilegePhysicalDan, PluralUnit.CiShu)));
        }
        if (preVip == null || preVip.PrivilegeSliverChests != viewVip.PrivilegeSliverChests)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("PrivilegeSliverChests", viewVip.PrivilegeSliverChests, PluralUnit.CiShu)));
        }
        if (preVip == null || preVip.PrivilegeGoldChests != viewVip.PrivilegeGoldChests)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("PrivilegeGoldChests", viewVip.PrivilegeGoldChests, PluralUnit.CiShu)));
        }

        // When jpVipViewClose is set, the free world chat, free level sweep and clean sweep lines
        // are all omitted.
        if (!PluginSingleton<VersionMgr>.Instance.jpVipViewClose)
        {
            if (preVip == null || preVip.DailyFreeWorldChatCount != viewVip.DailyFreeWorldChatCount)
            {
                // A value of -1 selects the alternate text key instead of printing the count.
                if (viewVip.DailyFreeWorldChatCount != -1)
                {
                    AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyFreeWorldChatCount", viewVip.DailyFreeWorldChatCount, PluralUnit.None)));
                }
                else
                {
                    AddVipDescInfo(i++, GameMessage.GetLang("DailyFreeWorldChatCount2"));
                }
            }  
        }

        if (preVip == null || preVip.WorldBossEnableAutoRevive != viewVip.WorldBossEnableAutoRevive)
        {
            if (viewVip.WorldBossEnableAutoRevive)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("WorldBossEnableAutoRevive"));
            }
        }
        if (preVip == null || preVip.WorldBossEnableAutoFight != viewVip.WorldBossEnableAutoFight)
        {
            if (viewVip.WorldBossEnableAutoFight)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("WorldBossEnableAutoFight"));
            }
        }

        if (!PluginSingleton<VersionMgr>.Instance.jpVipViewClose)
        {
            if (preVip == null || preVip.DailyFreeLevelSweep != viewVip.DailyFreeLevelSweep)
            {
                if (viewVip.DailyFreeLevelSweep != -1)
                {
                    AddVipDescInfo(i++, GameMessage.GetLang("DailyFreeLevelSweep", viewVip.DailyFreeLevelSweep));
                }
                else
                {
                    AddVipDescInfo(i++, GameMessage.GetLang("DailyFreeLevelSweep2"));
                }
            }
        }

        // The element level count line is skipped when the jpElement flag is set.
        if (!PluginSingleton<VersionMgr>.Instance.jpElement)
        {
            if (preVip == null || preVip.ElementLevelCount != viewVip.ElementLevelCount)
            {
                AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("ElementLevelCount", viewVip.ElementLevelCount, PluralUnit.CiShuHeLvSuffix)));
            }
        }
        if (preVip == null || preVip.DailyFrequencyBuySkillPoint != viewVip.DailyFrequencyBuySkillPoint)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyFrequencyBuySkillPoint", viewVip.DailyFrequencyBuySkillPoint, PluralUnit.CiShu)));
        }
        if (preVip == null || preVip.DailyTJArenaChallengeCount != viewVip.DailyTJArenaChallengeCount)
        {
            AddVipDescInfo(i++, string.Format(GameMessage.GetDesc("DailyTJArenaChallengeCount", viewVip.DailyTJArenaChallengeCount, PluralUnit.CompleteCount)));
        }
        if (preVip == null || preVip.TJArenaGoldRewardRate != viewVip.TJArenaGoldRewardRate)
        {
            // Even when the rate changes, a line appears only if the rate is at least 200.
            if (viewVip.TJArenaGoldRewardRate >= 200)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("TJArenaGoldRewardRate"));
            }
        }
        if (preVip == null || preVip.DailyTJArenaAddSweep != viewVip.DailyTJArenaAddSweep)
        {
            if (viewVip.DailyTJArenaAddSweep)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("DailyTJArenaAddSweep"));
            }
        }
        if (preVip == null || preVip.ElementLevelSweep != viewVip.ElementLevelSweep)
        {
            if (viewVip.ElementLevelSweep)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("ElementLevelSweep"));
            }
        }

        // Crit-up levels are compared only when a lower level exists, so the level 0 page never
        // shows this line. A length mismatch or the first differing element adds exactly one line.
        // Example: [1,2] against [1,3] breaks at k = 1.
        if (preVip != null)
        {
            if (viewVip.CritUpLevelList.Count != preVip.CritUpLevelList.Count)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("CritUpLevelList"));
            }
            else
            {
                for (int k = 0; k < viewVip.CritUpLevelList.Count; k++)
                {
                    if (viewVip.CritUpLevelList[k] != preVip.CritUpLevelList[k])
                    {
                        AddVipDescInfo(i++, GameMessage.GetLang("CritUpLevelList"));
                        break;
                    }
                }
            }
        }

        if (!PluginSingleton<VersionMgr>.Instance.jpVipViewClose)
        {
            if (preVip == null || preVip.CanCleanSweep != viewVip.CanCleanSweep)
            {
                if (viewVip.CanCleanSweep)
                {
                    AddVipDescInfo(i++, GameMessage.GetLang("CanCleanSweep"));
                }
            }       
        }

        // Shows the extreme-wash line only on the page whose level equals the VipLevel of the Huge
        // wash condition. It is skipped when that condition row is absent.
        RefEquipWashConditions equipWash = RefEquipWashConditions.GetEquipWashConditions(EquipWashType.Huge);
        if (equipWash != null)
        {
            if (viewVip.VIPLevel == equipWash.VipLevel)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("VipOpenExtremeWash"));
            }
        }
        // Every page above level 0 adds a line formatted with the level below. For example, page 4
        // passes 3.
        if (viewVip.VIPLevel > 0)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("VIPPrivilegeContains", viewVip.VIPLevel-1));
        }
        if (preVip == null || preVip.GarrisonCardNum != viewVip.GarrisonCardNum)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("MercenaryGuildNum", viewVip.GarrisonCardNum));
        }
        if (preVip == null || preVip.OpenMine_LimitNum != viewVip.OpenMine_LimitNum)
        {
            AddVipDescInfo(i++, GameMessage.GetDesc("DreamTreasureNum", viewVip.OpenMine_LimitNum, PluralUnit.CiShuSuffix));
        }
        if (preVip == null || preVip.DailyActivityItemMaxCount != viewVip.DailyActivityItemMaxCount)
        {
            AddVipDescInfo(i++, GameMessage.GetDesc("PhysicalDanNum", viewVip.DailyActivityItemMaxCount, PluralUnit.GeSuffix));
        }
        if (preVip == null || preVip.ElementLevelSweep != viewVip.ElementLevelSweep)
        {
            if (viewVip.ElementLevelSweep)
            {
                AddVipDescInfo(i++, GameMessage.GetLang("ElementsSweepClear"));
            }
        }
        if (preVip == null || preVip.DailyNormalTrainCount != viewVip.DailyNormalTrainCount)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("DailyNormalTrainCount", viewVip.DailyNormalTrainCount));
        }
        if (preVip == null || preVip.DailySpecialTrainCount != viewVip.DailySpecialTrainCount)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("DailySpecialTrainCount", viewVip.DailySpecialTrainCount));
        }
        if (preVip == null || preVip.StatueVoteMaxCount != viewVip.StatueVoteMaxCount)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("StatueVoteMaxCount", viewVip.StatueVoteMaxCount));
        }
        if (preVip == null || preVip.DailyRichRiskBuyDiceLimit != viewVip.DailyRichRiskBuyDiceLimit)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("DailyRichRiskBuyDiceLimit", viewVip.DailyRichRiskBuyDiceLimit));
        }
        if (preVip == null || preVip.SearchLevelFetchTreasureCount != viewVip.SearchLevelFetchTreasureCount)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("SearchLevelFetchTreasureCount", viewVip.SearchLevelFetchTreasureCount));
        }
        if (preVip == null || preVip.SearchLevelFetchRewardCount != viewVip.SearchLevelFetchRewardCount)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("SearchLevelFetchRewardCount", viewVip.SearchLevelFetchRewardCount));
        }
        // This line has no value argument and appears whenever the field differs from the level
        // below, or on level 0.
        if (preVip == null || preVip.AddBattleAcceleration != viewVip.AddBattleAcceleration)
        {
            AddVipDescInfo(i++, GameMessage.GetLang("AddBattleAcceleration"));
        }
        #endregion
        
        // Lays out the rows again after their active states change, then returns the list to its
        // start.
        vipInfoTable.Reposition();
        infoScroll.ResetPosition();
    }

    /// <summary>
    /// When the recharge window is already open, only this window closes. Otherwise the recharge
    /// window opens.
    /// </summary>
    void GotoRecharge()
    {
        if (ShopBuyCrystalWindow.instance.hasOpen)
        {
            DoClose();
        }
        else
        {
            DefaultOpen.OpenRechargeWindow();
        } 
    }

    /// <summary>
    /// A rank change moves the page to the player's new rank and re-renders everything.
    /// </summary>
    private void OnPlayerVipChange(CrystalNetClient.NetworkPacket _msg)
    {
        showVipLevel = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel;
        RefreshVipIntroduce(showVipLevel);
    }

    /// <summary>
    /// Re-renders the page that is currently shown without moving it. It reads viewVip, so it
    /// relies on OnOpen having rendered a page.
    /// </summary>
    private void OnUpdateVipInfo(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshVipIntroduce(viewVip.VIPLevel);
    }

    /// <summary>
    /// On success, acts only if the reply's level is the page being shown: it re-renders so the
    /// button shows the purchased state, then opens the reward window with that gift. If the player
    /// has browsed elsewhere, the new state appears the next time that page is rendered.
    /// </summary>
    private void OnBuyVipGift(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_BuyVipPrivateGift.data reVal = _msg.GetPacketData<c2g.S_BuyVipPrivateGift.data>();
        if (reVal.success)
        {
            if (viewVip.VIPLevel == reVal.vipLevel)
            {
                RefreshVipIntroduce(reVal.vipLevel);
                GetRewardWindow.Open();
                GetRewardWindow.instance.SetData(viewVip.PrivateGiftID);
            }
        }
    }

    /// <summary>
    /// Sends the purchase request for the viewed level only when CheckItemCount returns true for
    /// the gift's crystal price. The result arrives in OnBuyVipGift.
    /// </summary>
    private void BuyVipGiftBag()
    {
        if (ItemMgr.CheckItemCount(PrizeType.Crystal, viewVip.PrivateGiftPrice))
        {
            Launch.session.Send(make_C0227_BuyVipPrivateGift.Make(viewVip.VIPLevel));
        }
    }


    /// <summary>
    /// Steps down only when a config row exists for the lower level, so showVipLevel stays on
    /// configured levels.
    /// </summary>
    private void OnLeftButtonClick()
    {
        if (RefVIP.GetRefVIPInfo(showVipLevel - 1) != null)
        {
            showVipLevel--;
            RefreshVipIntroduce(showVipLevel);
        }
    }


    /// <summary>
    /// Steps up only when a config row exists for the next level. The right arrow is also hidden on
    /// the max-level page.
    /// </summary>
    private void OnRightButtonClick()
    {
        if (RefVIP.GetRefVIPInfo(showVipLevel + 1) != null)
        {
            showVipLevel++;
            RefreshVipIntroduce(showVipLevel);
        }
    }

    /// <summary>
    /// Writes text into the row label at _index, creating it when missing. Rows are written in
    /// order 0, 1, 2 and so on, so a missing index always equals the dictionary Count and becomes
    /// the new label's key. For example, with keys 0 to 5, index 6 creates key 6.
    /// </summary>
    private void AddVipDescInfo(int _index, string _str)
    {
        UILabel label = null;
        if (!vipInfoLabelDict.TryGetValue(_index, out label))
        {
            label = AddVipDescInfoObject();
        }
        NGUITools.SetActive(label.gameObject, true);
        label.text = _str;
    }

    /// <summary>
    /// Clones the hidden template under the table and registers it under the next free key. The
    /// GameObject is named key+1, so key 0 is named "1".
    /// </summary>
    private UILabel AddVipDescInfoObject()
    {
        GameObject go = NGUITools.AddChild(vipInfoTable.gameObject, vipInfoGO);
        UILabel label = go.GetComponent<UILabel>();
        go.name = string.Empty + (vipInfoLabelDict.Count + 1);
        vipInfoLabelDict.Add(vipInfoLabelDict.Count, label);
        return label;
    }

    /// <summary>
    /// Toggle group for one VIP level. sid holds the level, and switching the toggle on renders
    /// that level's page in the window singleton.
    /// </summary>
    public class UIVipToggle : UIGroup
    {
        public UIToggle vipToggle;
        public UILabelEx vipLevel;

        public override void InitGroup(UnityEngine.GameObject _parent)
        {
            base.InitGroup(_parent);
            vipToggle = _parent.GetComponent<UIToggle>();
            vipLevel = _parent.GetChildControl<UILabelEx>("Lbl_Content");
        }

        protected override void ClearGroup()
        {
            base.ClearGroup();
            // Drops the change callbacks when the group is cleared, so a reused toggle does not
            // render a stale level.
            vipToggle.onChange.Clear();
        }

        public void SetGroupValue(RefVIP _vip)
        {
            // A null row leaves sid at 0 and binds no callback or label.
            sid = _vip != null ? _vip.VIPLevel : 0;
            if (_vip == null)
            {
                return;
            }

            // Set replaces any earlier callback, so rebinding the same toggle does not stack
            // handlers.
            EventDelegate.Set(vipToggle.onChange, ChangeVipView);
            vipLevel.text = PluginSingleton<GeneralDefine>.Instance.GetVIPIcon(_vip.VIPLevel);
        }

        public void ChangeVipView()
        {
            // onChange also fires when the toggle turns off, so only the selected toggle renders
            // its page. showVipLevel is not updated here.
            if (vipToggle.value)
            {
                VipWindow.instance.RefreshVipIntroduce((int)sid);
            }
        }
    }
}
