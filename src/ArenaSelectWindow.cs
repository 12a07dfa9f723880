/*
 * Drives a horizontally scrolling carousel of five arena entry cards (PVP, sky, honor, ladder,
 * balance). OnInitUIControlLogic looks up every card's widgets by prefab path and files them in
 * dictionaries keyed by ArenaType. On open it restores the centered card, applies unlock shades
 * and looping effects, asks the arena managers for fresh server data, and starts a one-second
 * timer for the honor countdown. Scroll movement (OnClipMove) shrinks cards by their distance from
 * the clip center. Each time centering settles (OnCenter), only the centered card's info panel is
 * refreshed. Clicking a card that is not centered scrolls to it; clicking the centered card opens
 * that arena.
 */
using System.Collections.Generic;
using core.ProtoEnum;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngineExtends = UnityEngine.UnityEngineExtends;

/// <summary>
/// Setup runs once in OnInitUIControlLogic; the pairs OnPreOpen/OnPreClose and OnOpen/OnClose add
/// and remove the return handler and the one-second timer, so they stay balanced across repeated
/// opens.
/// </summary>
public class ArenaSelectWindow : BaseWindowWrapper<ArenaSelectWindow>
{
    private UIButton PVPReward;
    private UIButton PVPRank;
    private UIButton PVPRule;
    private UIButton PVPStore;
    private UILabelEx PVPInfo;

    private UIButton skyArenaReward;
    private UIButton skyArenaRule;
    private UILabelEx skyArenaInfo;

    private UIButton honorReward;
    private UIButton honorRank;
    private UIButton honorStore;
    private UIButton honorRule;
    private UILabelEx honorInfo;
    private TweenScale honorInfoScale;
    private UILabel lblHonorOpenTime;
    private GameObject honorEnterGo;
    /// <summary>
    /// Threshold that honorSendCurTime must pass before TrySendHonorInfo asks for honor data again;
    /// OnOpen sets it back to 0.
    /// </summary>
    private int honorDelaySendTime;
    /// <summary>
    /// Counts TrySendHonorInfo calls, which happen once per timer tick while an honor countdown is
    /// at or below zero.
    /// </summary>
    private int honorSendCurTime;
	/// <summary>
	/// Step added to honorDelaySendTime after each request, which spaces repeated requests roughly
	/// five ticks apart.
	/// </summary>
	private int honorAddTime = 5;

    // LadderArena
    private UIButton ladderReward;
    private UIButton ladderRank;
    private UIButton ladderRule;
    private UIButton ladderStore;
    private UILabelEx ladderInfo;
    private UILabelEx seasonTime;

    // Balance
    private UIButton balance;

    private UILabelEx balanceInfo;
    private UIButton balanceReward;
    private UIButton balanceRank;
    private UIButton balanceRule;
    private UIButton balanceStore;
    private UILabelEx balanceOpenTime;
    private GameObject balanceAllStarObj;

    private UIButton leftScrollButton = null;
    private UIButton rightScrollButton = null;
    private UIPanel arenaPanel = null;
    private UIScrollView arenaScroll = null;
    private UICenterOnChild autoCenter = null;
    /// <summary>
    /// Card to center on at the next OnOpen. OnCenter keeps it current, and OnReturn points it at
    /// the PVP card.
    /// </summary>
    private GameObject centerObject = null;

    /// <summary>
    /// None and Count sit outside the five real arenas. The left/right buttons use them as
    /// wrap-around bounds, and the Select methods use Count as "no card matched".
    /// </summary>
    public enum ArenaType
    {
        None,
        PVP,
        SkyArena,
        HonorArena,
        LadderArena,
        BalanceArena,
        Count
    }

    // UI
    private Dictionary<ArenaType, UIButton> arenaButton = new Dictionary<ArenaType, UIButton>();
    /// <summary>
    /// Holds only arenas whose looping card effect was started in UnlockView; OnClipMove checks for
    /// the key before scaling an effect.
    /// </summary>
    private Dictionary<ArenaType, UIWidgetEffect> effects = new Dictionary<ArenaType, UIWidgetEffect>();
    /// <summary>
    /// Container_Info roots: each card's button group, tweened in when that card is centered.
    /// </summary>
    private Dictionary<ArenaType, GameObject> buttonRoot = new Dictionary<ArenaType, GameObject>();

    // unlock
    private UnlockType currentUnlock;
    /// <summary>
    /// Shade sprite per unlock type. Its parent is the arena container, which UnlockView uses as
    /// the centering target after an unlock.
    /// </summary>
    private Dictionary<UnlockType, GameObject> unlockObject = new Dictionary<UnlockType, GameObject>();

    /// <summary>
    /// Every card follows the same pattern: the container button goes into arenaButton, its info
    /// root into buttonRoot, its shade into unlockObject, then its side buttons are looked up and
    /// wired. A path that does not match the prefab leaves a field unset and fails later, when it
    /// is used.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        // ąĚ˝±łˇ--------------------------------------------------------
        string _name = "UISv_Select/Panel/";
        arenaButton[ArenaType.PVP] = uiPrefab.GetChildControl<UIButton>(_name + "Container_Arena");
        buttonRoot[ArenaType.PVP] = uiPrefab.GetChildControl<Transform>(_name + "Container_Arena/Container_Info").gameObject;
        // shade
        unlockObject[UnlockType.ArenaPVP] = uiPrefab.GetChildControl<Transform>(_name + "Container_Arena/Spt_Shade").gameObject;

        PVPReward = uiPrefab.GetChildControl<UIButton>(_name + "Container_Arena/Container_Info/Btn_Viewreward");
        PVPRank = uiPrefab.GetChildControl<UIButton>(_name + "Container_Arena/Container_Info/Btn_Rank");
        PVPRule = uiPrefab.GetChildControl<UIButton>(_name + "Container_Arena/Container_Info/Btn_Rule");
        PVPStore = uiPrefab.GetChildControl<UIButton>(_name + "Container_Arena/Container_Info/Btn_Shop");
        PVPInfo = uiPrefab.GetChildControl<UILabelEx>(_name + "Container_Arena/Container_Info/Lbl_Info");
        // The card's own click goes through SelectPvpArena, which only opens the arena when the
        // card is already centered.
        EventDelegate.Add(arenaButton[ArenaType.PVP].onClick, new EventDelegate.Callback(SelectPvpArena));
        EventDelegate.Add(PVPReward.onClick, BaseWindowWrapper<ArenaRewardRuleWindow>.Open);
        EventDelegate.Add(PVPRank.onClick, ArenaRankWindow.OpenRankWindow);
        EventDelegate.Add(PVPRule.onClick, BaseWindowWrapper<ArenaRuleWindow>.Open);
        EventDelegate.Add(PVPStore.onClick, () => { BaseWindowWrapper<ShopStaticWindow>.instance.OpenWindow(StoreType.Arena); });

        // Ěě´ń łˇ  --------------------------------------------------------
        arenaButton[ArenaType.SkyArena] = uiPrefab.GetChildControl<UIButton>(_name + "Container_SkyArena");
        buttonRoot[ArenaType.SkyArena] = uiPrefab.GetChildControl<Transform>(_name + "Container_SkyArena/Container_Info").gameObject;
        // shade
        unlockObject[UnlockType.ArenaSky] = uiPrefab.GetChildControl<Transform>(_name + "Container_SkyArena/Spt_Shade").gameObject;

        skyArenaReward = uiPrefab.GetChildControl<UIButton>(_name + "Container_SkyArena/Container_Info/Btn_Viewreward");
        skyArenaRule = uiPrefab.GetChildControl<UIButton>(_name + "Container_SkyArena/Container_Info/Btn_Rule");
        skyArenaInfo = uiPrefab.GetChildControl<UILabelEx>(_name + "Container_SkyArena/Container_Info/Lbl_Info");
        EventDelegate.Add(arenaButton[ArenaType.SkyArena].onClick, new EventDelegate.Callback(SelectSkyArena));
        EventDelegate.Add(skyArenaReward.onClick, () => { BaseWindowWrapper<AchieveWindow>.instance.OpenWindow(TaskType.SkyArena); });
        EventDelegate.Add(skyArenaRule.onClick, BaseWindowWrapper<SkyArenaRuleWindow>.Open);

        // ąóľřłˇ  --------------------------------------------------------
        arenaButton[ArenaType.HonorArena] = uiPrefab.GetChildControl<UIButton>(_name + "Container_HonorArena");
        buttonRoot[ArenaType.HonorArena] = uiPrefab.GetChildControl<Transform>(_name + "Container_HonorArena/Container_Info").gameObject;
        // shade
        unlockObject[UnlockType.GloryArena] = uiPrefab.GetChildControl<Transform>(_name + "Container_HonorArena/Spt_Shade").gameObject;

        honorStore = uiPrefab.GetChildControl<UIButton>(_name + "Container_HonorArena/Container_Info/Btn_Shop");
        honorRule = uiPrefab.GetChildControl<UIButton>(_name + "Container_HonorArena/Container_Info/Btn_Rule");
        honorInfo = uiPrefab.GetChildControl<UILabelEx>(_name + "Container_HonorArena/Container_Info/Lbl_Info");
        honorInfoScale = uiPrefab.GetChildControl<TweenScale>(_name + "Container_HonorArena/Container_Info/Lbl_Info");
        honorEnterGo = uiPrefab.GetChildControl<Transform>(_name + "Container_HonorArena/Container_Info/Btn_Enter").gameObject;
        // The honor info scale tween is rewound and disabled, so it does not play until something
        // enables it.
        honorInfoScale.ResetToBeginning();
        honorInfoScale.enabled = false;
        lblHonorOpenTime = uiPrefab.GetChildControl<UILabel>(_name + "Container_HonorArena/Container_Info/Lbl_Time");

        EventDelegate.Add(arenaButton[ArenaType.HonorArena].onClick, new EventDelegate.Callback(SelectHonorArena));
        // Set replaces any delegates already on the list, unlike the Add calls used for the other
        // buttons.
        EventDelegate.Set(honorStore.onClick, onHonorStoreClick);
        EventDelegate.Set(honorRule.onClick, OnHonorHelpClick);
        //---------------------------------------------------

        // ÔżĘ¸łˇ ----------------------------------------------------------
        arenaButton[ArenaType.LadderArena] = uiPrefab.GetChildControl<UIButton>(_name + "Container_LadderArena");
        buttonRoot[ArenaType.LadderArena] = uiPrefab.GetChildControl<Transform>(_name + "Container_LadderArena/Container_Info").gameObject;
        // shade
        unlockObject[UnlockType.LadderArena] = uiPrefab.GetChildControl<Transform>(_name + "Container_LadderArena/Spt_Shade").gameObject;

        ladderReward = uiPrefab.GetChildControl<UIButton>(_name + "Container_LadderArena/Container_Info/Btn_Viewreward");
        ladderRank = uiPrefab.GetChildControl<UIButton>(_name + "Container_LadderArena/Container_Info/Btn_Rank");
        ladderRule = uiPrefab.GetChildControl<UIButton>(_name + "Container_LadderArena/Container_Info/Btn_Rule");
        ladderStore = uiPrefab.GetChildControl<UIButton>(_name + "Container_LadderArena/Container_Info/Btn_Shop");
        ladderInfo = uiPrefab.GetChildControl<UILabelEx>(_name + "Container_LadderArena/Container_Info/Lbl_Info");
        seasonTime = uiPrefab.GetChildControl<UILabelEx>(_name + "Container_LadderArena/Container_Info/Lbl_Time");
        EventDelegate.Add(arenaButton[ArenaType.LadderArena].onClick, new EventDelegate.Callback(SelectLadderArena));
        // The ladder side buttons open their team-arena reward, rank, rule and shop windows
        // directly, without the unlock check used for the honor shop.
        EventDelegate.Add(ladderReward.onClick, BaseWindowWrapper<TeamArenaRewardRuleWindow>.Open);
        EventDelegate.Add(ladderRank.onClick, BaseWindowWrapper<TeamArenaRankWindow>.Open);
        EventDelegate.Add(ladderRule.onClick, () => { BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.LadderArena); });
        EventDelegate.Add(ladderStore.onClick, () => { BaseWindowWrapper<ShopStaticWindow>.instance.OpenWindow(StoreType.TEAMARENA); });
        //---------------------------------------
        unlockObject[UnlockType.BalancedArena] =
            uiPrefab.GetChildControl<Transform>(_name + "Container_BalanceArena/Spt_Shade").gameObject;
        // The balance card registers its shade before its button. Dictionary order does not matter
        // here because every lookup is by key.
        arenaButton[ArenaType.BalanceArena] = uiPrefab.GetChildControl<UIButton>(_name + "Container_BalanceArena");
        EventDelegate.Add(arenaButton[ArenaType.BalanceArena].onClick, new EventDelegate.Callback(SelectBalanceArena));
        buttonRoot[ArenaType.BalanceArena] =
            uiPrefab.GetChildControl<Transform>(_name + "Container_BalanceArena/Container_Info").gameObject;
        balanceInfo = uiPrefab.GetChildControl<UILabelEx>(_name + "Container_BalanceArena/Container_Info/Lbl_Info");
        balanceReward =
            uiPrefab.GetChildControl<UIButton>(
                _name + "Container_BalanceArena/Container_Info/Btn_Viewreward");
        balanceRank = uiPrefab.GetChildControl<UIButton>(_name + "Container_BalanceArena/Container_Info/Btn_Rank");
        balanceRule = uiPrefab.GetChildControl<UIButton>(_name + "Container_BalanceArena/Container_Info/Btn_Rule");
        balanceStore =
            uiPrefab.GetChildControl<UIButton>(_name + "Container_BalanceArena/Container_Info/Btn_Shop");
        balanceOpenTime =
            uiPrefab.GetChildControl<UILabelEx>(_name + "Container_BalanceArena/Container_Info/Lbl_Time");
        balanceAllStarObj =
            uiPrefab.GetChildControl<Transform>(_name + "Container_BalanceArena/Container_Info/Lbl_Tip")
                .gameObject;
        EventDelegate.Add(balanceReward.onClick,
            () => { BaseWindowWrapper<AchieveWindow>.instance.OpenWindow(TaskType.BalanceArena); });
        EventDelegate.Add(balanceRank.onClick, BalanceArenaRankWindow.OpenRankWindow);
        EventDelegate.Add(balanceRule.onClick, () => { BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.BalanceArena); });
        EventDelegate.Add(balanceStore.onClick,
            () => { BaseWindowWrapper<ShopStaticWindow>.instance.OpenWindow(StoreType.BalanceArena); });

        // The clipping panel, the center-on-child component and the scroll view all sit on the
        // same "UISv_Select/Panel" object.
        arenaPanel = UnityEngineExtends.GetChildControl<UIPanel>(uiPrefab, "UISv_Select/Panel");
        autoCenter = UnityEngineExtends.GetChildControl<UICenterOnChild>(uiPrefab, "UISv_Select/Panel");
        arenaScroll = UnityEngineExtends.GetChildControl<UIScrollView>(uiPrefab, "UISv_Select/Panel");
        // Recentering happens before the handlers are attached, so this first snap does not
        // trigger OnCenter or OnClipMove.
        autoCenter.Recenter();
        autoCenter.onFinished += OnCenter;
        arenaPanel.onClipMove += OnClipMove;

        leftScrollButton = UnityEngineExtends.GetChildControl<UIButton>(uiPrefab, "Btn_Left");
        rightScrollButton = UnityEngineExtends.GetChildControl<UIButton>(uiPrefab, "Btn_Right");
        EventDelegate.Set(leftScrollButton.onClick, OnLeftClick);
        EventDelegate.Set(rightScrollButton.onClick, OnRightClick);

        // Puts every card's info group into its tweened-out state; OnCenter later tweens in only
        // the centered one.
        foreach (GameObject obj in buttonRoot.Values)
        {
            obj.ResetTween(true);
        }
        // Registers the scroll panel as a sub-panel of this window.
        subUIPanels.Add(arenaPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // The resource bar is switched to this window's layout before it opens.
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.ArenaSelect);
        // Hooks the global return action for as long as the window is open. OnPreClose removes the
        // same delegate.
        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // On the first open centerObject is null, so the Recenter from init stands. Later opens
        // return to the card that was centered, or to PVP after a return.
        if (centerObject != null)
        {
            autoCenter.CenterOn(centerObject.transform);
        }

        // UnlockView may itself call CenterOn for a newly unlocked arena, overriding the restore
        // just above.
        UnlockView();
        // Applies distance scaling and effect sizes right away instead of waiting for the first
        // scroll movement.
        OnClipMove(null);
        // Refreshes the centered card's info at once; honor, ladder and balance show cached
        // manager data until the requests below return.
        OnCenter();

        // ąóľřłˇ˛»ĘÇËĘĐÔµÄŁŹ´°żÚ´ňżŞµÄĘ±şň˛»·˘ËÍ20103ľ­łŁµÄÓ°ĎěĎÔĘľ
        // ş˝Őół¬ĘÇ˛»Ł¬˛»ÔÚ˛Ŕ˛ľĘÇÎŇłÔ˝óÁËÎČÖµ
        HonorArenaMgr.Instance.SendGetGloryArenaInfo();
        // Ladder season and the balance function status, hero info and own info are requested on
        // every open. RefreshLadderArena and RefreshBalanceArena read this manager state when
        // their card is centered.
        LadderArenaMgr.Instance.Send_QueryLadderArenaInfo();
        BalanceArenaMgr.Instance.OnC2119_Balance_FunctionStatus();
        BalanceArenaMgr.Instance.OnC2102_Balance_HeroInfo();
        BalanceArenaMgr.Instance.OnC2104_Balance_OwnInfo();

        // Resets the retry threshold so that the first expired countdown after opening sends a
        // request.
        honorDelaySendTime = 0;
        // RefreshTime runs once per second until OnClose unregisters it.
        OnTimeMsg.RegisterMsg(OnTimeMsgType.ONE_SECOND, RefreshTime);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        // Removes the return handler added in OnPreOpen, so repeated opens do not stack duplicate
        // handlers.
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Stops the one-second honor countdown registered in OnOpen.
        OnTimeMsg.UnregisterMsg(OnTimeMsgType.ONE_SECOND, RefreshTime);
    }

    public override void OnReturn()
    {
        // Makes the next open center on the PVP card instead of the last one viewed.
        centerObject = arenaButton[ArenaType.PVP].gameObject;
        base.OnReturn();
    }

    public void UnlockView()
    {
        // Takes one pending unlock from this window's shade keys, or UnlockType.Null when none is
        // pending. It is kept in currentUnlock for the effect methods.
        currentUnlock = PluginSingleton<UnlockFunctionMgr>.Instance.PullReadyUnlock(new List<UnlockType>(unlockObject.Keys));
        foreach (KeyValuePair<UnlockType, GameObject> pair in unlockObject)
        {
            // A shade stays visible while its function is not unlocked.
            pair.Value.SetActive(!PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(pair.Key));
        }

        // pvp
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ArenaPVP, false))
        {
            // For a locked arena, the info label shows the unlock level and any running card
            // effect is stopped. Each branch below repeats this with that arena's own label and
            // effect name.
            PVPInfo.text = GameMessage.GetLang("$WillOpenTip", RefUnlockFunction.GetUnlockData(UnlockType.ArenaPVP).UnlockLevel);
            UIWidgetEffect.StopEffect(arenaButton[ArenaType.PVP].gameObject);
        }
        else
        {
            // For a ready or unlocked arena, the looping effect is stored for OnClipMove to scale
            // and the "will open" label is hidden.
            effects[ArenaType.PVP] = UIWidgetEffect.BeginEffect(this, "UI_Container_Arena", arenaButton[ArenaType.PVP].gameObject);
            PVPInfo.gameObject.SetActive(false);
        }
        // sky
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ArenaSky, false))
        {
            UIWidgetEffect.StopEffect(arenaButton[ArenaType.SkyArena].gameObject);
            skyArenaInfo.text = GameMessage.GetLang("$WillOpenTip", RefUnlockFunction.GetUnlockData(UnlockType.ArenaSky).UnlockLevel);
        }
        else
        {
            effects[ArenaType.SkyArena] = UIWidgetEffect.BeginEffect(this, "UI_Container_SkyArena", arenaButton[ArenaType.SkyArena].gameObject);
            skyArenaInfo.gameObject.SetActive(false);
        }
        // honor
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.GloryArena, false))
        {
            UIWidgetEffect.StopEffect(arenaButton[ArenaType.HonorArena].gameObject);
            honorInfo.text = GameMessage.GetLang("$WillOpenTip", RefUnlockFunction.GetUnlockData(UnlockType.GloryArena).UnlockLevel);
        }
        else
        {
            // The honor branch leaves honorInfo visible because RefreshHonorArena writes the arena
            // status into it.
            effects[ArenaType.HonorArena] = UIWidgetEffect.BeginEffect(this, "UI_Container_HonorArena", arenaButton[ArenaType.HonorArena].gameObject);
        }
        // ladder
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.LadderArena, false))
        {
            UIWidgetEffect.StopEffect(arenaButton[ArenaType.LadderArena].gameObject);
            ladderInfo.text = GameMessage.GetLang("$WillOpenTip", RefUnlockFunction.GetUnlockData(UnlockType.LadderArena).UnlockLevel);
        }
        else
        {
            effects[ArenaType.LadderArena] = UIWidgetEffect.BeginEffect(this, "UI_Container_LadderArena", arenaButton[ArenaType.LadderArena].gameObject);
            ladderInfo.gameObject.SetActive(false);
        }
        //Balance
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BalancedArena, false))
        {
            UIWidgetEffect.StopEffect(arenaButton[ArenaType.BalanceArena].gameObject);
            balanceInfo.text = GameMessage.GetLang("$WillOpenTip",
                RefUnlockFunction.GetUnlockData(UnlockType.BalancedArena).UnlockLevel);
        }
        else
        {
            effects[ArenaType.BalanceArena] =
                UIWidgetEffect.BeginEffect(this, "UI_BalanceArena_Open", arenaButton[ArenaType.BalanceArena].gameObject);
            balanceInfo.gameObject.SetActive(false);
        }

        // effect
        if (currentUnlock != UnlockType.Null)
        {
            // The unlock is finished before the animation starts. The shade stays visible until
            // UnlockEffectEnd re-reads CheckUnlock, because the shade state was computed above,
            // before FinishUnlock.
            PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(currentUnlock);
            // The shade's parent is the arena container itself, which is what the center-on-child
            // component can center.
            autoCenter.CenterOn(unlockObject[currentUnlock].transform.parent);
            UnlockEffectBegin();
        }
    }

    private void UnlockEffectBegin()
    {
        // Dims the rest of the NGUI interface while the unlock effect plays, and places the
        // "UI_Unlock" effect on the shade, scaled by 0.9.
        UIEffectControl.Instance.ShadeNGUI(true);
        UINormalEffect.BeginEffect(this, "UI_Unlock", unlockObject[currentUnlock], 0.5f, 100000, true).ScaleEffect(0.9f);
        // The shade waits 1 s, then fades to alpha 0 over 0.25 s.
        TweenAlpha.Begin(unlockObject[currentUnlock], 0.25f, 0f).delay = 1f;
        // Adds UnlockEffectEnd as a one-shot callback on the shade's fade, so it runs once per
        // unlock even though the TweenAlpha component is reused.
        EventDelegate.Add(unlockObject[currentUnlock].GetComponent<TweenAlpha>().onFinished, UnlockEffectEnd, true);
    }

    private void UnlockEffectEnd()
    {
        // Removes the dimming and sets the shades from the now-updated unlock state, so the
        // finished arena's shade turns off.
        UIEffectControl.Instance.ShadeNGUI(false);
        foreach (KeyValuePair<UnlockType, GameObject> pair in unlockObject)
        {
            pair.Value.SetActive(!PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(pair.Key));
        }
        // Broadcasts the finished unlock type by name to other windows.
        WinMsg.SendMsg(WinMsgType.UnlockArenaSelect, currentUnlock.ToString());
        // Running UnlockView again picks up the next pending unlock, if any, and repeats the
        // animation. The chain ends when PullReadyUnlock returns UnlockType.Null.
        UnlockView();
    }

    // ===========================================
    //
    // ÓŇ˛ŕµ÷¶á
    //
    // ===========================================

    private void OnLeftClick()
    {
        // Snaps to the nearest card first, so the step is taken from a settled card and not from a
        // position partway through a drag.
        autoCenter.Recenter();
        GameObject target = autoCenter.centeredObject;
        ArenaType centerType = ArenaType.None;
        foreach (var each in arenaButton)
        {
            if (each.Value.gameObject == target)
            {
                centerType = each.Key;
            }
        }
        // Steps back one enum value. From PVP (1) this reaches None (0), and the wrap picks Count
        // - 1, which is BalanceArena (5).
        centerType--;
        if (centerType == ArenaType.None)
        {
            centerType = ArenaType.Count - 1;
        }
        autoCenter.CenterOn(arenaButton[centerType].transform);
    }

    private void OnRightClick()
    {
        autoCenter.Recenter();
        GameObject target = autoCenter.centeredObject;
        ArenaType centerType = ArenaType.None;
        foreach (var each in arenaButton)
        {
            if (each.Value.gameObject == target)
            {
                centerType = each.Key;
            }
        }
        // Steps forward one enum value. From BalanceArena (5) this reaches Count (6), and the wrap
        // goes back to PVP (1).
        centerType++;
        if (centerType == ArenaType.Count)
        {
            centerType = ArenaType.PVP;
        }
        autoCenter.CenterOn(arenaButton[centerType + 0].transform);
    }

    private void OnClipMove(UIPanel _panel)
    {
        foreach (var each in arenaButton)
        {
            // NGUI worldCorners are ordered bottom-left, top-left, top-right, bottom-right, so
            // corners 0 and 2 average to the clip center.
            Vector3[] corners = arenaPanel.worldCorners;
            Vector3 ClipCenterPos = (corners[2] + corners[0]) * 0.5f;
            Vector3 ItemCenterPos = arenaPanel.transform.InverseTransformPoint(each.Value.transform.position);
            Vector3 localClipCenterPos = arenaPanel.transform.InverseTransformPoint(ClipCenterPos);
            // Card and clip center are compared in the panel's local space, so the offset follows
            // the scroll position, and only its x is used.
            Vector3 offset = ItemCenterPos - localClipCenterPos;

            float distance = Mathf.Abs(offset.x);
            // Scale falls by a factor of 0.65 for every 500 units from center: distance 0 gives 1,
            // 500 gives 0.65, 1000 gives 0.4225.
            float parentScale = Mathf.Pow(0.65f, distance / 500);
            if (effects.ContainsKey(each.Key) && effects[each.Key] != null)
            {
                // Each effect is first scaled by the window's Ratio divided by its current x
                // scale, then by the card's distance scale.
                effects[each.Key].ScaleEffect(1 * uiWindow.Ratio / effects[each.Key].transform.localScale.x);
                effects[each.Key].ScaleEffect(parentScale);
            }
            // The card is scaled evenly on all three axes. Every card's info group is then tweened
            // out, leaving OnCenter to tween in only the centered one.
            each.Value.transform.localScale = new Vector3(parentScale, parentScale, parentScale);

            // tween button
            buttonRoot[each.Key].gameObject.BeginTween(false,true);
        }
    }

    private void OnCenter()
    {
        // Fires after each centering settles. The arena is found by matching the centered object
        // against arenaButton, so the centered child must be one of the five card buttons.
        GameObject target = autoCenter.centeredObject;
        centerObject = autoCenter.centeredObject;
        // each window
        ArenaType centerType = ArenaType.None;
        foreach (var each in arenaButton)
        {
            if (each.Value.gameObject == target)
            {
                centerType = each.Key;
            }
        }
        // tween button
        buttonRoot[centerType].BeginTween(true, true);

        // Only the centered card's texts and buttons are refreshed; cards off center keep whatever
        // they showed last.
        switch (centerType)
        {
            case ArenaType.PVP:
                RefreshPvp();
                break;
            case ArenaType.SkyArena:
                RefreshSkyArena();
                break;
            case ArenaType.HonorArena:
                RefreshHonorArena();
                break;
            case ArenaType.LadderArena:
                RefreshLadderArena();
                break;
            case ArenaType.BalanceArena:
                RefreshBalanceArena();
                break;
        }
    }

    private void SelectPvpArena()
    {
        // Count means "no match". If the centered object is not the PVP card, the first click only
        // scrolls to it, and a click on the already centered card opens the arena.
        GameObject target = autoCenter.centeredObject;
        ArenaType centerType = ArenaType.Count;
        foreach (var each in arenaButton)
        {
            if (each.Value.gameObject == target)
            {
                centerType = each.Key;
            }
        }
        if (centerType == ArenaType.PVP)
        {
            DefaultOpen.OpenPvpWindow();
        }
        else
        {
            autoCenter.CenterOn(arenaButton[ArenaType.PVP].transform);
        }
    }

    //---------------------------------
    // pvp

    private void RefreshPvp()
    {
        // The rank and shop buttons stay hidden until PVP is ready or unlocked; reward and rule
        // stay visible either way.
        bool bReady = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ArenaPVP, false);
        PVPRank.gameObject.SetActive(bReady);
        PVPStore.gameObject.SetActive(bReady);
    }

    //---------------------------------

    private void SelectSkyArena()
    {
        // The same two-step rule as SelectPvpArena: center first, open on a click while centered.
        GameObject target = autoCenter.centeredObject;
        ArenaType centerType = ArenaType.Count;
        foreach (var each in arenaButton)
        {
            if (each.Value.gameObject == target)
            {
                centerType = each.Key;
            }
        }
        if (centerType == ArenaType.SkyArena)
        {
            DefaultOpen.OpenSkyArenaWindow();
        }
        else
        {
            autoCenter.CenterOn(arenaButton[ArenaType.SkyArena].transform);
        }
    }

    private void RefreshSkyArena()
    {
    }

    //---------------------------------
    // ąóľřłˇ

    private void SelectHonorArena()
    {
        GameObject target = autoCenter.centeredObject;
        ArenaType centerType = ArenaType.Count;
        foreach (var each in arenaButton)
        {
            if (each.Value.gameObject == target)
            {
                centerType = each.Key;
            }
        }
        if (centerType == ArenaType.HonorArena)
        {
            DefaultOpen.OpenHonorArenaSelectWindow();
        }
        else
        {
            autoCenter.CenterOn(arenaButton[ArenaType.HonorArena].transform);
        }
    }

    private void onHonorStoreClick()
    {
        // If the honor arena is not ready or unlocked, the click does nothing and the shop is not
        // opened.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.GloryArena, true))
            return;
        BaseWindowWrapper<ShopStaticWindow>.instance.OpenWindow(StoreType.Store_Honor);
    }

    private void OnHonorHelpClick()
    {
        BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.HonorArena);
    }

    private void RefreshHonorArena()
    {
        // Until the honor info request has returned, the card keeps its current texts.
        if (HonorArenaMgr.Instance.arenaInfo == null)
            return;
        var isShowTime = HonorArenaMgr.Instance.arenaInfo.status == GloryArenaStatus.EndRegistration ||
                    HonorArenaMgr.Instance.arenaInfo.status == GloryArenaStatus.FinalEndRegistration ||
                    HonorArenaMgr.Instance.NowBegin();
        // The enter button shows only during the two registration statuses, InRegistration and
        // FinalInRegistration.
        honorEnterGo.SetActive(HonorArenaMgr.Instance.arenaInfo.status == GloryArenaStatus.InRegistration ||
            HonorArenaMgr.Instance.arenaInfo.status == GloryArenaStatus.FinalInRegistration);
        // The countdown label is refreshed now as well, not just on the next timer tick.
        RefreshTime();
        switch (HonorArenaMgr.Instance.arenaInfo.status)
        {
            case GloryArenaStatus.Close:
                honorInfo.text = RefLanguage.GetLang("HonorClose");
                break;
            case GloryArenaStatus.EndRegistration:
                honorInfo.text = RefLanguage.GetLang("HonorArenaEnd");
                break;
            case GloryArenaStatus.FinalEndRegistration:
                honorInfo.text = RefLanguage.GetLang("HonorArenaHalfTime");
                break;
            case GloryArenaStatus.InRegistration:
                honorInfo.text = RefLanguage.GetLang("HonorArenaFighting");
                break;
            case GloryArenaStatus.FinalInRegistration:
                honorInfo.text = RefLanguage.GetLang("HonorArenaFinalFighting");
                break;
            case GloryArenaStatus.NoRank:
                // NoRank reuses the same level-requirement text that UnlockView shows for a locked
                // arena.
                honorInfo.text = GameMessage.GetLang("$WillOpenTip",RefUnlockFunction.GetUnlockData(UnlockType.GloryArena).UnlockLevel);
                break;
            case GloryArenaStatus.UnderRanking:
                // The rank-limit text is filled with the configured GloryArena rank limit.
                honorInfo.text = string.Format(RefLanguage.GetLang("HonorArenaRankLimit"), PluginSingleton<GeneralDefine>.Instance.GloryArena_ArenaRankLimit);
                break;
            case GloryArenaStatus.FinalUnderRanking:
                honorInfo.text = RefLanguage.GetLang("HonorArenaFinalRankLimit");
                break;
        }
    }

    private void RefreshTime(params object[] _objs)
    {
        // Hours threshold below which the fight countdown is prefixed with the red color instead
        // of white.
        var level = 6;
        // Also called every second by the timer, so it must cope with honor data that has not
        // arrived yet.
        if (HonorArenaMgr.Instance.arenaInfo == null)
        {
            lblHonorOpenTime.text = string.Empty;
        }
        else
        {
            switch (HonorArenaMgr.Instance.arenaInfo.status)
            {
                case GloryArenaStatus.EndRegistration:
                case GloryArenaStatus.FinalEndRegistration:
                    // Both end-registration statuses count down to HonorArenaMgr.switchTime
                    // against the server clock, each with its own caption key.
                    string keyTime = HonorArenaMgr.Instance.arenaInfo.status == GloryArenaStatus.EndRegistration ? "HonorOpenTimeTip" : "HonorFinalOpenTimeTip";
                    // Whole seconds left until the switch; the value goes to zero or below once
                    // the switch time has passed.
                    int seconds = (int)(HonorArenaMgr.Instance.switchTime - PluginSingleton<VersionMgr>.Instance.serverNow).TotalSeconds;
                    // At one day or more the label shows days and leftover hours: 90000 s gives
                    // day 1 and 90000 % 86400 / 3600 = 1 hour. Under a day it shows a clock-style
                    // time.
                    var day = seconds / (60 * 60 * 24);
                    if (day >= 1)
                        lblHonorOpenTime.text = RefLanguage.GetLang(keyTime) + string.Format(RefLanguage.GetLang("$Win_Act_Spend_LimitTime"), day, seconds %(24 * 3600) /3600);
                    else
                        lblHonorOpenTime.text = RefLanguage.GetLang(keyTime) + RefLanguage.GetLang("$EquipWash_Last") +(TimeUtil.SecondsToTime_Twe(seconds));
                    // Once the switch time has passed, keep asking for the new status, throttled
                    // by TrySendHonorInfo.
                    if (seconds <= 0)
                    {
                        TrySendHonorInfo();
                    }
                    break;
                case GloryArenaStatus.InRegistration:
                case GloryArenaStatus.FinalInRegistration:
                    // The fight countdown uses the same day/hour split as the branch above. Under
                    // a day, fewer than 6 whole hours turns it red: 18000 s is 5 hours, so red;
                    // 25200 s is 7 hours, so white.
                    string keyFightTime = HonorArenaMgr.Instance.arenaInfo.status == GloryArenaStatus.InRegistration ? "HonorAreanFightLimit" : "HonorAreanFinalFightLimit";
                    int seconds2 = (int)(HonorArenaMgr.Instance.switchTime - PluginSingleton<VersionMgr>.Instance.serverNow).TotalSeconds;
                    var day2 = seconds2 / (60 * 60 * 24);
                    if (day2 >= 1)
                        lblHonorOpenTime.text = RefLanguage.GetLang(keyFightTime) + string.Format(RefLanguage.GetLang("$Win_Act_Spend_LimitTime"), day2, seconds2 % (24 * 3600) / 3600);
                    else
                        lblHonorOpenTime.text = RefLanguage.GetLang(keyFightTime) + RefLanguage.GetLang("$EquipWash_Last") + ((seconds2 / 3600 < level) ? PluginSingleton<GeneralDefine>.Instance.RedColor : PluginSingleton<GeneralDefine>.Instance.WhiteColor) + TimeUtil.SecondsToTime_Twe(seconds2);
                    // An expired fight countdown also triggers the throttled refresh request.
                    if (seconds2 <= 0)
                    {
                        TrySendHonorInfo();
                    }
                    break;
                default:
                    // All other statuses show no countdown text.
                    lblHonorOpenTime.text = string.Empty;
                    break;
            }
        }
    }

    /// <summary>
    /// Called once per tick while a countdown is expired. With both values at 0, the first call
    /// sends and raises the threshold to 5, and calls 2 to 5 are skipped. The sixth call sends
    /// again and raises it to 10, so a one-second timer requests about every five seconds.
    /// </summary>
    private void TrySendHonorInfo()
    {
        honorSendCurTime++;
        if (honorSendCurTime > honorDelaySendTime)
        {
            HonorArenaMgr.Instance.SendGetGloryArenaInfo();
            honorDelaySendTime += honorAddTime;
        }
    }
    //---------------------------------
    // ÔżĘ¸łˇ

    private void SelectLadderArena()
    {
        GameObject target = autoCenter.centeredObject;
        ArenaType centerType = ArenaType.Count;
        foreach (var each in arenaButton)
        {
            if (each.Value.gameObject == target)
            {
                centerType = each.Key;
            }
        }
        if (centerType == ArenaType.LadderArena)
        {
            DefaultOpen.OpenLadderArenaWindow();
        }
        else
        {
            autoCenter.CenterOn(arenaButton[ArenaType.LadderArena].transform);
        }
    }

    private void RefreshLadderArena()
    {
        // The ladder rank and shop buttons are hidden until the ladder arena is ready or unlocked.
        bool bReady = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.LadderArena, false);
        ladderRank.gameObject.SetActive(bReady);
        ladderStore.gameObject.SetActive(bReady);
        // A season state of 0 shows the "ended" tip instead of the season dates.
        if (LadderArenaMgr.Instance.ladderSeason.state == 0)
        {
            seasonTime.text = GameMessage.GetLang("$Win_WorldBoss_FightcEndTip");
        }
        else
        {

            var begintime = LadderArenaMgr.Instance.ladderSeason.beginTime;
            var endtime = LadderArenaMgr.Instance.ladderSeason.endTime;
            // Builds the season name from the season number, then the begin-to-end range in the
            // account's date format.
            seasonTime.text = GameMessage.GetLang("LadderArena_LadderSeason", LadderArenaMgr.Instance.ladderSeason.season) + ":" + TimeUtil.GetActivityTime(begintime, endtime, PluginSingleton<VersionMgr>.Instance.europeandateformat);
        }
    }

    private void SelectBalanceArena()
    {
        var target = autoCenter.centeredObject;
        var centerType = ArenaType.Count;
        foreach (var each in arenaButton)
        {
            if (each.Value.gameObject == target)
            {
                centerType = each.Key;
            }
        }
        if (centerType == ArenaType.BalanceArena)
        {
            DefaultOpen.OpenBalanceArena();
        }
        else
        {
            autoCenter.CenterOn(arenaButton[ArenaType.BalanceArena].transform);
        }
    }

    private void RefreshBalanceArena()
    {
        // The rank and shop buttons need both the unlock and a Normal function status from the
        // balance manager, which the C2119 request in OnOpen refreshes.
        var isReady = PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BalancedArena, false) &&
                      BalanceArenaMgr.Instance.statue.functionStatus == BalanceStatus.Normal;
        balanceRank.gameObject.SetActive(isReady);
        balanceStore.gameObject.SetActive(isReady);
        if (isReady)
        {
            // Common model shows its daily window from configuration. Any other model shows the
            // all-star tip and the event's own open and close times.
            var isCommonModel =BalanceArenaMgr.Instance.statue.model==BalanceModel.CommonModel;
            balanceAllStarObj.SetActive(!isCommonModel);
            if (isCommonModel)
            {
                balanceOpenTime.text = GameMessage.GetLang("$Win_BalanceDayOpenTime",
                    PluginSingleton<GeneralDefine>.Instance.balanceCommonModelStartTime,
                    PluginSingleton<GeneralDefine>.Instance.balanceCommonModelEndTime);
            }
            else
            {
                var starttime = BalanceArenaMgr.Instance.statue.openTime;
                var endtime = BalanceArenaMgr.Instance.statue.closeTime;
                balanceOpenTime.text=GameMessage.GetLang("$Win_BalanceAllHeroTime") +
                                     TimeUtil.GetActivityTime(starttime, endtime,
                                         PluginSingleton<VersionMgr>.Instance.europeandateformat);
            }
        }
        else
        {
            // When not ready (still locked or function status not Normal), the card shows the same
            // ended tip as a finished ladder season.
            balanceOpenTime.text=GameMessage.GetLang("$Win_WorldBoss_FightcEndTip");
        }
        Debug.Log("RefreshBalanceArena");
    }
}
