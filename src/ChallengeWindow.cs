/*
 * Builds the challenge-selection window: initialisation finds each mode's container under the
 * scroll panel, binds its click to an opening call, and fills challengeButton (click trigger per
 * mode) and unlockObject (lock shade per unlock type). OnPreOpen registers protocol handlers, the
 * world boss change event, the daily refresh message and a per-second timer, and OnPreClose
 * removes the same set. OnOpen then refreshes every label, the world boss countdown and the unlock
 * display, and later server replies route back into the Refresh methods. The left and right arrows
 * move the centred container by stepping through ChallengeType values. Newly ready unlocks are
 * played one at a time, because the effect's end callback runs UnlockView again.
 */
using UnityEngine;
using System.Collections.Generic;
using c2g;
using CrystalNetClient;
using core.ProtoEnum;

#region ChallengeWindow
/// <summary>
/// 挑战玩法窗口
/// </summary>
public class ChallengeWindow : BaseWindowWrapper<ChallengeWindow>
{
    #region UI控件
    private UILabelEx lblRestChallengeTimes;
    private UILabelEx lblBestRecord;
    private UILabelEx lblRank;
    private UIButton activityTower;
    private UILabelEx trialTip;

    //世界boss
    private UILabelEx lbl_RankValue;
    private UILabelEx lbl_Rank;
    private UIButtonEx btnOrderFight;
    private UILabelEx lblOrderCost;
    private UILabelEx lblOrderFightTip;
    private UILabelEx lblAutoFightingTip;

    private UILabelEx lblRedTag;

    private UILabelEx lblRestTimes;

    private UILabel lblTdLeftNum;
    private UILabel lblTdNumTip;

    private UILabel richriskTag;

    private UILabel mazeTag;

    private UILabel mineTag;

    //列表挑战
    private UIButton leftScrollButton;
    private UIButton rightScrollButton;
    private UIPanel challengePanel;
    private UIScrollView challengeScroll;
    private UICenterOnChild autoCenter;

    #endregion

    /// <summary>
    /// Unlock type taken from PullReadyUnlock in UnlockView and read by UnlockEffectBegin and
    /// UnlockEffectEnd, so it must be set before the effect starts; UnlockType.Null means nothing
    /// is pending.
    /// </summary>
    private UnlockType currentUnlock;

    /// <summary>
    /// The arrow handlers step to the neighbouring numeric value, so reordering members changes
    /// where an arrow lands. None and Count act as "not found" defaults, and each value from
    /// Endless through AdventureMine has an entry in challengeButton, which the arrow lookups rely
    /// on.
    /// </summary>
    public enum ChallengeType
    {
        None,
        Endless,
        Trial,
        WorldBoss,
        Element,
        RichRisk,
        TD,
        Maze,
        AdventureMine,

        Count,
    }
    /// <summary>
    /// Filled once in OnInitUIControlLogic; the arrow handlers also use it in reverse, matching the
    /// centred GameObject to find which mode is in the middle.
    /// </summary>
    Dictionary<ChallengeType, UIEventTrigger> challengeButton = new Dictionary<ChallengeType, UIEventTrigger>();

    /// <summary>
    /// The four element sprites; RefreshElementLevel greys all of them, then whitens the ones
    /// currently open.
    /// </summary>
    Dictionary<ElementType, UISprite> sptElecmentTable = new Dictionary<ElementType, UISprite>();

    /// <summary>
    /// Each shade is active while its unlock type is still locked; the key list is also the
    /// candidate set passed to PullReadyUnlock.
    /// </summary>
    Dictionary<UnlockType, GameObject> unlockObject = new Dictionary<UnlockType, GameObject>();

    #region BaseWindow
    /// <summary>
    /// All paths are relative to uiPrefab under the shared prefix. AddMissingComponent makes sure
    /// each container has a UIEventTrigger so the whole container is clickable, and
    /// EventDelegate.Set replaces any existing handler instead of adding another.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        string prefix = "UISv_Select/Panel/";

        //试炼幻境
        {
            challengeButton[ChallengeType.Trial] = uiPrefab.GetChildControl<Transform>(prefix + "Container_Trial").AddMissingComponent<UIEventTrigger>();
            EventDelegate.Set(challengeButton[ChallengeType.Trial].onClick, DefaultOpen.OpenTrialWindow);
            trialTip = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_Trial/Lbl_TipTimes");

            unlockObject[UnlockType.TrialTask] = uiPrefab.GetChildControl<Transform>(prefix + "Container_Trial/Spt_Shade").gameObject;
        }
        //世界BOSS
        {
            challengeButton[ChallengeType.WorldBoss] = uiPrefab.GetChildControl<Transform>(prefix + "Container_WorldBoss").AddMissingComponent<UIEventTrigger>();
            EventDelegate.Set(challengeButton[ChallengeType.WorldBoss].onClick, DefaultOpen.OpenWorldBossWindow);

            unlockObject[UnlockType.WorldBoss] = uiPrefab.GetChildControl<Transform>(prefix + "Container_WorldBoss/Spt_Shade").gameObject;

            lbl_RankValue = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_WorldBoss/Lbl_RankValue");
            lbl_Rank = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_WorldBoss/Lbl_RankValue/Lbl_Rank");

            btnOrderFight = uiPrefab.GetChildControl<UIButtonEx>(prefix + "Container_WorldBoss/Btn_PreFight");
            lblOrderCost = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_WorldBoss/Btn_PreFight/Lbl_Cost");
            // The cost stays blank until RefreshWorldBoss writes the configured auto-fight cost.
            lblOrderCost.text = string.Empty;

            lblOrderFightTip = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_WorldBoss/Lbl_PreFightTip");
            // Both auto-fight tips start hidden; RefreshWorldBoss shows at most one of them
            // depending on the auto-fight flag and boss state.
            NGUITools.SetActive(lblOrderFightTip.gameObject, false);
            lblAutoFightingTip = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_WorldBoss/Lbl_AutoFightTip");
            NGUITools.SetActive(lblAutoFightingTip.gameObject, false);

            EventDelegate.Set(btnOrderFight.onClick, OnOrderFightWorldBoss);

            lblRedTag = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_WorldBoss/Lbl_TipTimes");
            lblRedTag.text = string.Empty;
            lblRedTag.gameObject.SetActive(false);
        }

        //通天塔
        {
            lblRestChallengeTimes = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_ClimbTower/Lbl_TipTimes");
            lblBestRecord = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_ClimbTower/Lbl_Level");
            lblRank = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_ClimbTower/Lbl_RankValue");

            challengeButton[ChallengeType.Endless] = uiPrefab.GetChildControl<Transform>(prefix + "Container_ClimbTower").AddMissingComponent<UIEventTrigger>();
            unlockObject[UnlockType.DreamLand] = uiPrefab.GetChildControl<Transform>(prefix + "Container_ClimbTower/Spt_Shade").gameObject;

            EventDelegate.Set(challengeButton[ChallengeType.Endless].onClick, DefaultOpen.OpenClimbTowerWindow);
            activityTower = uiPrefab.GetChildControl<UIButton>(prefix + "Container_ClimbTower/Btn_ActivityTower");
            // The extra tower button opens the Endless activity directly; RefreshEndlessProgress
            // hides it when that activity has no icon to show.
            EventDelegate.Set(activityTower.onClick, delegate()
            {
                DefaultOpen.OpenActivityWindow(ActivityType.Endless, 0);
            });
        }
        //元素挑战
        {
            //剩余次数
            lblRestTimes = uiPrefab.GetChildControl<UILabelEx>(prefix + "Container_Element/Lbl_TipTimes");
            //剩余能量
            sptElecmentTable[ElementType.EARTH] = uiPrefab.GetChildControl<UISprite>(prefix + "Container_Element/Element/00/Spt_Earth");
            sptElecmentTable[ElementType.WATER] = uiPrefab.GetChildControl<UISprite>(prefix + "Container_Element/Element/01/Spt_Water");
            sptElecmentTable[ElementType.FIRE] = uiPrefab.GetChildControl<UISprite>(prefix + "Container_Element/Element/02/Spt_Fire");
            sptElecmentTable[ElementType.AIR] = uiPrefab.GetChildControl<UISprite>(prefix + "Container_Element/Element/03/Spt_Wind");

            challengeButton[ChallengeType.Element] = uiPrefab.GetChildControl<Transform>(prefix + "Container_Element").AddMissingComponent<UIEventTrigger>();
            unlockObject[UnlockType.ElementLevel] = uiPrefab.GetChildControl<Transform>(prefix + "Container_Element/Spt_Shade").gameObject;

            EventDelegate.Set(challengeButton[ChallengeType.Element].onClick, DefaultOpen.OpenElementLevel);
        }

        //组队挑战
        {
            lblTdLeftNum = uiPrefab.GetChildControl<UILabel>(prefix + "Container_TD/Lbl_Time");
            lblTdNumTip = uiPrefab.GetChildControl<UILabel>(prefix + "Container_TD/Lbl_TipTimes");

            challengeButton[ChallengeType.TD] = uiPrefab.GetChildControl<Transform>(prefix + "Container_TD").AddMissingComponent<UIEventTrigger>();
            EventDelegate.Set(challengeButton[ChallengeType.TD].onClick, DefaultOpen.OpenTDWindow);
            unlockObject[UnlockType.TD] = uiPrefab.GetChildControl<Transform>(prefix + "Container_TD/Spt_Shade").gameObject;
        }

        //大富翁风险榜
        {
            challengeButton[ChallengeType.RichRisk] = uiPrefab.GetChildControl<Transform>(prefix + "Container_RichRisk").AddMissingComponent<UIEventTrigger>();
            EventDelegate.Set(challengeButton[ChallengeType.RichRisk].onClick, DefaultOpen.OpenRichRiskWindow);
            unlockObject[UnlockType.RichRisk] = uiPrefab.GetChildControl<Transform>(prefix + "Container_RichRisk/Spt_Shade").gameObject;
            richriskTag = uiPrefab.GetChildControl<UILabel>(prefix + "Container_RichRisk/Lbl_TipTimes");
        }

        // 迷宫寻宝
        {
            challengeButton[ChallengeType.Maze] = uiPrefab.GetChildControl<Transform>(prefix + "Container_Search").AddMissingComponent<UIEventTrigger>();
            EventDelegate.Set(challengeButton[ChallengeType.Maze].onClick, DefaultOpen.OpenMazeWindow);
            unlockObject[UnlockType.Maze] = uiPrefab.GetChildControl<Transform>(prefix + "Container_Search/Spt_Shade").gameObject;
            mazeTag = uiPrefab.GetChildControl<UILabel>(prefix + "Container_Search/Lbl_TipTimes");
        }

        // 历奇寻宝
        {
            challengeButton[ChallengeType.AdventureMine] = uiPrefab.GetChildControl<Transform>(prefix + "Container_Mine").AddMissingComponent<UIEventTrigger>();
            EventDelegate.Set(challengeButton[ChallengeType.AdventureMine].onClick, DefaultOpen.OpenMineSelectWindow);
            unlockObject[UnlockType.Mine] = uiPrefab.GetChildControl<Transform>(prefix + "Container_Mine/Spt_Shade").gameObject;
            mineTag = uiPrefab.GetChildControl<UILabel>(prefix + "Container_Mine/Lbl_TipTimes");
        }

        // The panel, the centring component and the scroll view are all taken from the same node.
        challengePanel = uiPrefab.GetChildControl<UIPanel>("UISv_Select/Panel");
        autoCenter = uiPrefab.GetChildControl<UICenterOnChild>("UISv_Select/Panel");
        // Centring is disabled here; the code only moves the list through the explicit Recenter
        // and CenterOn calls in the arrow handlers and UnlockView.
        autoCenter.enabled = false;
        challengeScroll = uiPrefab.GetChildControl<UIScrollView>("UISv_Select/Panel");

        leftScrollButton = uiPrefab.GetChildControl<UIButton>("Btn_Left");
        rightScrollButton = uiPrefab.GetChildControl<UIButton>("Btn_Right");

        EventDelegate.Set(leftScrollButton.onClick, OnLeftClick);
        EventDelegate.Set(rightScrollButton.onClick, OnRightClick);

        subUIPanels.Add(challengePanel);

    }
    /// <summary>
    /// 响应每日客户端数据刷新
    /// </summary>
    /// <param name="_objs"></param>
    void OnDailyChalengeCountUpdate(object[] _objs)
    {
        // The first message argument must be a DailyRefresh_ValueType; the element counters are
        // re-read only when the manager says this refresh kind affects element challenges.
        var refreshType = (DailyRefresh_ValueType)_objs[0];
        if (PluginSingleton<DailyRefreshValueMgr>.Instance.CheckElementChallengeValue(refreshType))
        {
            RefreshElementLevel();
        }
    }
    /// <summary>
    /// 打开窗口前 注册响应信息
    /// </summary>
    protected override void OnPreOpen()
    {
        // Each handler is keyed by a pair of numbers and must be removed with the same pair in
        // OnPreClose, otherwise it would keep firing after the window closes.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 82, OnQueryTrialInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 96, S0560_QueryElemLevelInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(12, 17, OnUpdateActivityIcon);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 67, S1743_GetMoveInfo);
        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
        base.OnPreOpen();
        // Any change to the world boss info re-runs RefreshTime, which also updates the
        // order-fight button.
        Singleton<WorldBossMgr>.Instance.OnWorldBossInfoChange += RefreshTime;
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.Challenge);
        WinMsg.RegisterMsg(WinMsgType.DailyValueRefresh, OnDailyChalengeCountUpdate);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(7, 22, S0716_WorldBossAutoFight);
        // Asks for rich risk data; the reply is handled by S1743_GetMoveInfo, which is registered
        // above, so the registration has to come before this send.
        PluginSingleton<RichRiskMgr>.Instance.Send_GetMoveInfo();
        // Ticks once per second to keep the world boss countdown current.
        Launch.TimerInSecond += RefreshTimer;
    }
    /// <summary>
    /// 关闭窗口前 取消响应信息
    /// </summary>
    protected override void OnPreClose()
    {
        // Mirrors OnPreOpen one for one; any subscription added there needs its removal here.
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 82, OnQueryTrialInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 96, S0560_QueryElemLevelInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(12, 17, OnUpdateActivityIcon);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 67, S1743_GetMoveInfo);
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
        Singleton<WorldBossMgr>.Instance.OnWorldBossInfoChange -= RefreshTime;
        WinMsg.UnregisterMsg(WinMsgType.DailyValueRefresh, OnDailyChalengeCountUpdate);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(7, 22, S0716_WorldBossAutoFight);
        Launch.TimerInSecond -= RefreshTimer;
    }
    /// <summary>
    /// 打开窗口后
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();
        // Cleared on every open; nothing else shown here writes this label.
        lbl_RankValue.text = string.Empty;
        RefreshWnd();
        RefreshTime();
        // Runs last because it may centre the list on a newly unlocked mode and start the unlock
        // effect over the refreshed content.
        UnlockView();
    }
    /// <summary>
    /// 关闭窗口后
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
    }
    /// <summary>
    /// 点击返回按钮后
    /// </summary>
    public override void OnReturn()
    {
        // Scroll position is reset first, so the list opens at its start next time.
        challengeScroll.ResetPosition();
        base.OnReturn();
    }
    #endregion
    #region 一键战斗 功能
    /// <summary>
    /// Two checks come before the confirmation dialog: the VIP limit, then enough Crystal for the
    /// configured cost; either failing returns early. Accepting sends the auto-fight request, and
    /// its reply reaches S0716_WorldBossAutoFight, which refreshes the world boss display.
    /// </summary>
    void OnOrderFightWorldBoss()
    {
        int vipLimit = PluginSingleton<GeneralDefine>.Instance.AutoFightWorldBossVipLimit;
        if(!PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeVipLimit(vipLimit, true))
        {
            return;
        }

        int cost = PluginSingleton<GeneralDefine>.Instance.AutoFightWorldBossCost;
        if (!PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Crystal, cost, true))
        {
            return;
        }

        // The cancel button is bound to DoNothing; only the accept button sends the request.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("OrederFightWorldBossTip", cost)
            , GameMessage.GetLang("Cancel"), GameMessage.GetLang("Accept"),
            UnityEngineExtends.DoNothing,
            delegate()
            {
                Singleton<WorldBossMgr>.Instance.Send_C0716_WorldBossAutoFight(true);
            });
    }
    #endregion

    #region 解锁展示功能
    /// <summary>
    /// Pulls at most one ready unlock, sets every shade from the current lock state, and if an
    /// unlock was pulled, marks it finished, centres its container and plays the effect.
    /// UnlockEffectEnd calls this method again, so with two ready unlocks the effect plays twice in
    /// turn. The chain stops once PullReadyUnlock returns UnlockType.Null.
    /// </summary>
    void UnlockView()
    {
        currentUnlock = PluginSingleton<UnlockFunctionMgr>.Instance.PullReadyUnlock(new List<UnlockType>(unlockObject.Keys));
        foreach (var item in unlockObject)
        {
            item.Value.SetActive(!PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(item.Key));
        }
        if (currentUnlock != UnlockType.Null)
        {
            PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(currentUnlock);
            // The unlock's shade lies on its mode's container, which is centred.
            autoCenter.CenterOn(unlockObject[currentUnlock].transform.parent);

            UnlockEffectBegin();
        }
    }

    void UnlockEffectBegin()
    {
        // Shading is switched on here and switched back off in UnlockEffectEnd.
        UIEffectControl.Instance.ShadeNGUI(true);

        UINormalEffect.BeginEffect(this, "UI_UnlockChallenge_1", unlockObject[currentUnlock], 0.5f, 100000, true).ScaleEffect(0.9f);
        // Fades the shade to zero alpha over 0.25 seconds after a 1 second delay, so it is fully
        // gone about 1.25 seconds after the start. The finish callback is added as one-shot, so
        // chained unlocks do not pile up extra calls on the same tween.
        var effortScript = TweenAlpha.Begin(unlockObject[currentUnlock], 0.25f, 0f);
        effortScript.delay = 1f;
        EventDelegate.Add(effortScript.onFinished, UnlockEffectEnd, true);
    }

    void UnlockEffectEnd()
    {
        // Removes the shading, reapplies every shade from the lock state, tells scene guides which
        // unlock finished by its enum name, then looks for the next ready unlock.
        UIEffectControl.Instance.ShadeNGUI(false);

        foreach (var item in unlockObject)
        {
            item.Value.SetActive(!PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(item.Key));
        }

        WinMsg.SendMsg(WinMsgType.SceneGuideUpdate, currentUnlock.ToString());

        UnlockView();
    }
    #endregion

    #region 刷新功能

    /// <summary>
    /// The order-fight button is visible only in Prepare and only when auto-fight is off. The
    /// countdown is beginTime minus server time in Prepare; in Over it targets the same time one
    /// day later. For example, with a begin time of 20:00 and a server time of 21:00 in Over, the
    /// count is 23 hours, which is 82800 seconds, before formatting. In Fighting a fixed tip is
    /// shown, and any other state leaves the label unchanged.
    /// </summary>
    private void RefreshTime()
    {
        WorldBossState state = Singleton<WorldBossMgr>.Instance.GetWorldBossState();
        var worldBossInfo = Singleton<WorldBossMgr>.Instance.worldBossInfo;
        btnOrderFight.gameObject.SetActive(!PluginSingleton<PlayerInforMgr>.Instance.playerInfo.worldBossAutoFight && state == WorldBossState.Prepare);
        switch (state)
        {
            case WorldBossState.Prepare:
                var timeSpan = worldBossInfo.beginTime - worldBossInfo.ServerTime;
                lbl_Rank.text = GameMessage.GetLang("WorldBossCountDown", TimeUtil.SecondsToTime_Twe(timeSpan.TotalSeconds));
                break;
            case WorldBossState.Fighting:
                lbl_Rank.text = GameMessage.GetLang("WorldBossOpenTip");
                break;
            case WorldBossState.Over:
                timeSpan = worldBossInfo.beginTime.AddDays(1) - worldBossInfo.ServerTime;
                lbl_Rank.text = GameMessage.GetLang("WorldBossCountDown", TimeUtil.SecondsToTime_Twe(timeSpan.TotalSeconds));
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Runs every second from the launch timer and sets the same countdown text as RefreshTime, but
    /// leaves the button alone.
    /// </summary>
    void RefreshTimer()
    {
        WorldBossInfo worldBossInfo = Singleton<WorldBossMgr>.Instance.worldBossInfo;
        WorldBossState state = Singleton<WorldBossMgr>.Instance.GetWorldBossState();
        switch (state)
        {
            case WorldBossState.Prepare:
                var timeSpan = worldBossInfo.beginTime - worldBossInfo.ServerTime;
                lbl_Rank.text = GameMessage.GetLang("WorldBossCountDown", TimeUtil.SecondsToTime_Twe(timeSpan.TotalSeconds));
                break;
            case WorldBossState.Fighting:
                lbl_Rank.text = GameMessage.GetLang("WorldBossOpenTip");
                break;
            case WorldBossState.Over:
                timeSpan = worldBossInfo.beginTime.AddDays(1) - worldBossInfo.ServerTime;
                lbl_Rank.text = GameMessage.GetLang("WorldBossCountDown", TimeUtil.SecondsToTime_Twe(timeSpan.TotalSeconds));
                break;
        }
    }
    /// <summary>
    /// 点击左侧的箭头
    /// </summary>
    void OnLeftClick()
    {
        // Recenter first so centeredObject reflects where the list actually stopped before it is
        // compared.
        autoCenter.Recenter();
        if (challengeButton[ChallengeType.Trial].gameObject == autoCenter.centeredObject)
        {
            return;
        }

        GameObject currentCenterObject = autoCenter.centeredObject;
        ChallengeType currentCenterType = ChallengeType.None;
        // Finds the mode of the centred container; containers are distinct, so at most one entry
        // matches, and with no match the type stays None.
        foreach (var item in challengeButton)
        {
            if (item.Value.gameObject == currentCenterObject)
            {
                currentCenterType = item.Key;
            }
        }
        // Steps one enum value back, and anything at or below Endless, including None, lands on
        // Endless. For example, centred Element (4) moves to WorldBoss (3).
        ChallengeType centerType = currentCenterType > ChallengeType.Endless ? currentCenterType - 1 : ChallengeType.Endless;
        autoCenter.CenterOn(challengeButton[centerType].transform);
    }
    /// <summary>
    /// 点击右侧的箭头
    /// </summary>
    void OnRightClick()
    {
        autoCenter.Recenter();
        if (challengeButton[ChallengeType.Maze].gameObject == autoCenter.centeredObject)
        {
            return;
        }
        GameObject currentCenterObject = autoCenter.centeredObject;
        // With no match the type stays Count.
        ChallengeType currentCenterType = ChallengeType.Count;
        foreach (var item in challengeButton)
        {
            if (item.Value.gameObject == currentCenterObject)
            {
                currentCenterType = item.Key;
            }
        }
        // Steps one enum value forward, and Count or AdventureMine lands on AdventureMine. For
        // example, centred RichRisk (5) moves to TD (6).
        ChallengeType centerType = currentCenterType < ChallengeType.AdventureMine ? currentCenterType + 1 : ChallengeType.AdventureMine;
        autoCenter.CenterOn(challengeButton[centerType].transform);
    }
    /// <summary>
    /// 刷新界面
    /// </summary>
    void RefreshWnd()
    {
        // Re-reads every mode's counters from its manager; the packet handlers call this method
        // when a reply can affect more than one mode.
        RefreshEndlessProgress();
        RefreshTrialShow();
        RefreshElementLevel();
        RefreshWorldBoss();
        RefreshTDShow();
        // The same red tag is also updated when a rich risk info reply succeeds.
        richriskTag.gameObject.SetActive(PluginSingleton<RichRiskMgr>.Instance.CanFetchRewardCount() > 0);
        RefreshMazeRedTip();
        RefreshMineRedTip();
    }
    /// <summary>
    /// 刷新梦幻通天塔进度
    /// </summary>
    void RefreshEndlessProgress()
    {
        var progressInfo = PluginSingleton<EndlessLevelMgr>.Instance.progressInfo;
        // Without progress data the tower labels keep whatever text they had before.
        if (null == progressInfo)
        {
            return;
        }
        int resetCount = progressInfo.data.resetCount;
        // The reset count shows only when it is positive and the DreamLand function is ready or
        // unlocked; the text is written only when it is shown.
        lblRestChallengeTimes.SetActive(resetCount > 0 && PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.DreamLand));
        if (resetCount > 0)
        {
            lblRestChallengeTimes.text = resetCount.ToString();
        }
        lblBestRecord.text = string.Format(GameMessage.GetLang("TheDreamLandLevel"), progressInfo.data.level);
        lblRank.text = progressInfo.data.rank.ToString();
        // The activity button is hidden only when the activity icon type is eIST_No.
        activityTower.gameObject.SetActive(PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.Endless) != IconShowType.eIST_No);
    }
    /// <summary>
    /// 刷新试练次数
    /// </summary>
    void RefreshTrialShow()
    {
        // The count label appears only when there are chances left and the trial function is ready
        // or unlocked; with zero it is hidden regardless of the unlock state.
        int chance = PluginSingleton<ChallengeMgr>.Instance.GetTrialTotalChance();
        if (chance > 0)
        {
            trialTip.text = chance.ToString();
            trialTip.gameObject.SetActive(PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.TrialTask));
        }
        else
        {
            trialTip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新组队挑战剩余次数
    /// </summary>
    void RefreshTDShow()
    {
        int lefCount = 0;
        if (lefCount > 0)
        {
            lblTdNumTip.text = lefCount.ToString();
            lblTdNumTip.gameObject.SetActive(PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.TD));
        }
        else
        {
            lblTdNumTip.gameObject.SetActive(false);
        }
        // The label text is the localized prefix with the count appended directly.
        lblTdLeftNum.text = GameMessage.GetLang("$Win_TrailSelect_Time") + lefCount;
    }

    /// <summary>
    /// 刷新元素挑战的玩家信息
    /// </summary>
    void RefreshElementLevel()
    {
        // The element counter is refreshed first, then all sprites are greyed so that only
        // currently open elements end up white.
        ResetLeftEleChallengeTimes();
        foreach (var item in sptElecmentTable.Keys)
        {
            sptElecmentTable[item].color = Color.gray;
        }
        // With this flag only the element named by the current element activity is lit, and none
        // if there is no activity info. The cast value must be one of the four keys added during
        // init, or the lookup throws.
        if (PluginSingleton<VersionMgr>.Instance.jpElement)
        {
            //日版 挑战活动，跟随活动开放选择
            if (Singleton<ElementLevelMgr>.Instance.elementActivityInfo != null)
                sptElecmentTable[(ElementType)Singleton<ElementLevelMgr>.Instance.elementActivityInfo.type].color = Color.white;
        }
        else
        {
            //非日版
            foreach (var item in Singleton<ElementLevelMgr>.Instance.elements)
            {
                // Otherwise every element in the manager's list is lit; each must be one of the
                // four table keys.
                sptElecmentTable[item].color = Color.white;
            }
        }
    }

    /// <summary>
    /// 刷新世界boss
    /// </summary>
    void RefreshWorldBoss()
    {
        // Shows the same configured cost that OnOrderFightWorldBoss checks against.
        lblOrderCost.text = PluginSingleton<GeneralDefine>.Instance.AutoFightWorldBossCost.ToString();
        var state = Singleton<WorldBossMgr>.Instance.GetWorldBossState();
        // The auto-fighting tip shows only when auto-fight is on during Fighting, and the order
        // tip only when auto-fight is on during Prepare; with auto-fight off in Prepare, the
        // button shows instead. In every other combination none of the three is shown.
        NGUITools.SetActive(lblAutoFightingTip.gameObject, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.worldBossAutoFight && state == WorldBossState.Fighting);
        NGUITools.SetActive(lblOrderFightTip.gameObject, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.worldBossAutoFight && state == WorldBossState.Prepare);
        btnOrderFight.gameObject.SetActive(!PluginSingleton<PlayerInforMgr>.Instance.playerInfo.worldBossAutoFight && state == WorldBossState.Prepare);

        // The red tag is shown while any damage reward can still be fetched.
        lblRedTag.gameObject.SetActive(Singleton<WorldBossMgr>.Instance.GetDamageRewardCanFetchCount() > 0);
    }
    /// <summary>
    /// 重置元素挑战界面
    /// </summary>
    void ResetLeftEleChallengeTimes()
    {
        int leftTimes = Singleton<ElementLevelMgr>.Instance.TotalLeftCount;
        // The text is updated only when the count is positive; otherwise the label is hidden, so
        // older text is never visible.
        lblRestTimes.SetActive(leftTimes > 0);
        if (leftTimes > 0)
        {
            lblRestTimes.text = leftTimes.ToString();
        }
    }

    void RefreshMazeRedTip()
    {
        // The maze tip follows the current energy: it is shown when energy is positive and the
        // maze function is ready or unlocked.
        int energyCount = PluginSingleton<MazeMgr>.Instance.mazeInfo.curEnergy;
        if (energyCount > 0)
        {
            mazeTag.gameObject.SetActive(PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Maze));
        }
        else
        {
            mazeTag.gameObject.SetActive(false);
        }
    }

    void RefreshMineRedTip()
    {
        // The mine tip follows the dig count, with the same unlock gate as the maze tip.
        int goodsCount = PluginSingleton<AdventureMineMgr>.Instance.digNum;
        if (goodsCount > 0)
        {
            mineTag.gameObject.SetActive(PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Mine));
        }
        else
        {
            mineTag.gameObject.SetActive(false);
        }
    }

    #endregion

    #region 接收服务器发过来的消息

    /// <summary>
    /// Ignores the packet contents and re-reads the trial chances from ChallengeMgr.
    /// </summary>
    private void OnQueryTrialInfo(NetworkPacket _msg)
    {
        RefreshTrialShow();
    }

    /// <summary>
    /// 刷新元素挑战的玩家信息
    /// </summary>
    void S0560_QueryElemLevelInfo(NetworkPacket _packet)
    {
        RefreshWnd();
    }

    private void OnUpdateActivityIcon(NetworkPacket _msg)
    {
        // The reply's activity id is looked up in the activity table; an unknown id is ignored,
        // and only the Endless3 activity type triggers a full refresh.
        S_UpdateActivityIcon.data packetData = _msg.GetPacketData<S_UpdateActivityIcon.data>();
        RefActivity refreshIcon = RefActivity.GetRef(packetData.activity);
        if (null == refreshIcon)
        {
            return;
        }
        if (refreshIcon.Type == ActivityType.Endless3)
        {
            RefreshWnd();
        }
    }

    private void S1743_GetMoveInfo(NetworkPacket _msg)
    {
        S_RichRiskPlayerInfo.data packetData = _msg.GetPacketData<S_RichRiskPlayerInfo.data>();
        // The rich risk tag is updated only on a successful reply; any other result leaves it as
        // it was.
        if (packetData.rslt == RichRiskResult.GIF_SUCCESS)
        {
            richriskTag.gameObject.SetActive(PluginSingleton<RichRiskMgr>.Instance.CanFetchRewardCount() > 0);
        }
    }

    /// <summary>
    /// Does not read the packet; it re-derives the button and tips from the player's auto-fight
    /// flag and the boss state.
    /// </summary>
    void S0716_WorldBossAutoFight(NetworkPacket _msg)
    {
        RefreshWorldBoss();
    }
    #endregion
}
#endregion
