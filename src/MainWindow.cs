/*
 * Builds the main city screen: it binds function buttons, their red-dot tag labels and five team
 * avatars, then keeps them in step with manager state while the window is open.
 * OnInitUIControlLogic wires controls once and fills lookup tables keyed by TagType and
 * UnlockType. OnPreOpen subscribes network handlers, window messages and timers, and OnPreClose
 * removes the same set in mirror order. OnOpen then calls every refresh handler directly with null
 * so the screen is correct before any event arrives. Tag counts flow through SetTag into tagCount,
 * and RefreshToggle totals them onto the collapse toggle. Newly unlocked functions play a
 * three-stage effect chain that loops back into CheckEffectView until no unlock is pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using c2g;
using core;
using core.ProtoEnum;

/// <summary>
/// Single-instance main window reached through BaseWindowWrapper&lt;MainWindow&gt;.instance, which
/// ShowFirstBuy also reads to check firstBtnType.
/// </summary>
public class MainWindow : BaseWindowWrapper<MainWindow>
{
    UIButton activity;
    UIToggle toggleFunction;
    UILabelEx functionTag;
    UITweener horizontalTween;
    UITweener verticalTween;

    UIPanel horizontal;
    UIGrid horizontalGrid;
    UIButton level;
    UIButton challenge;
    UIButton arena;
    UIButton guild;
    UIButton friend;
    UIButton team;
    UIButton buttonBag;
    UIButton btnRecyle;
    UIButton btnGuardian;

    UIPanel vertical;
    UIGrid verticalGrid;
    UIButton cultivate;
    UIButton buttonHero;
    UIButton buttonEquip;
    UIButton buttonTask;
    UIButton shop;
    UIButton divination;
    UIButton btnViewReward;
    UIButton btnDreamGift;
    UIButton btnVURwdViewReward;
    UIButtonEx btnChampionship;
    UILabelEx lblChampionTime;
    UIButton btnHappySeven;

    UIButton btn_Boss;
    UIButton userCenter;

    UIButton btnFirstBuy;
    UIButton rankButton;
    UILabel lblRankRedFlag;

    //解锁
    UnlockType currentUnlock;
    /// <summary>
    /// Decides what the first-buy button opens; set only by OnSetFirstBuyBtnInfo and read by
    /// OnFirstBuyBtnClick and ShowFirstBuy.
    /// </summary>
    public FirstBtnInfo firstBtnType;

    /// <summary>
    /// Number of user-center entries reported by the SDK at init; the user button is shown only
    /// when this is above zero.
    /// </summary>
    public int userCenterChildCount;

    /// <summary>
    /// Helper that owns the online-time reward button; its OnPreOpen and OnPreClose are forwarded
    /// from this window's lifecycle, and it slides aside when the first-buy button is hidden.
    /// </summary>
    private OnlineRewardButtonUI onlineRwdButtonUI;

	private UILabelEx localTime;

    /// <summary>
    /// Last count passed to SetTag per tag type; RefreshToggle sums these, so a type appears here
    /// only after its first SetTag call.
    /// </summary>
    private Dictionary<TagType, int> tagCount = new Dictionary<TagType, int>();
    /// <summary>
    /// Red-dot label per tag type, filled in OnInitUIControlLogic; SetTag indexes it directly, so
    /// every TagType passed to SetTag must be registered here first or the lookup throws.
    /// </summary>
    private Dictionary<TagType, UILabelEx> tagLabel = new Dictionary<TagType, UILabelEx>();
	/// <summary>
	/// Five slots created as nulls, then replaced with real groups in OnInitUIControlLogic; slots 0
	/// to 3 show battle cards and slot 4 shows one reserve card.
	/// </summary>
	private List<ViewAvatarGroup> roleArray = new List<ViewAvatarGroup>(new ViewAvatarGroup[5]);
    /// <summary>
    /// True until OnPreOpen first schedules ShowFirstBuy, so the automatic first-buy popup is
    /// scheduled at most once per window instance.
    /// </summary>
    private bool isShowFirstBuy = true;
    /// <summary>
    /// Keeps the unbound-account tooltip from showing more than once per window instance.
    /// </summary>
    private bool isPushTip = false;
    /// <summary>
    /// Set when ShowFirstBuy opens the first-buy window itself, so OnWindowClose can tell that
    /// close apart and ShowDirectBuy is skipped meanwhile.
    /// </summary>
    private bool isShowingFirstBuy = false;
    /// <summary>
    /// Public flag checked in OnPreOpen; while true, the activity notice is not scheduled again.
    /// </summary>
    public bool ActNoticeIsShowing = false;

    /// <summary>
    /// Objects whose visibility depends on an unlock; its keys are the candidates passed to
    /// PullReadyUnlock, and the position entries point at avatar slots 2 to 4.
    /// </summary>
    private Dictionary<UnlockType, GameObject> unlockObject = new Dictionary<UnlockType, GameObject>();
    /// <summary>
    /// iTween path names for the fly-in effect in UnlockEffectMiddle; position unlocks have no
    /// entry here, which is why their chain skips that stage.
    /// </summary>
    private Dictionary<UnlockType, string> effectPathName = new Dictionary<UnlockType, string>();

	private UILabelEx lbl_ServerTime;

    public MainWindow() { }

    protected override void OnInitUIControlLogic()
    {
        // Every child lookup here goes by hierarchy path under the prefab, so renaming a node in
        // the prefab needs the same change in these strings.
        toggleFunction = uiPrefab.GetChildControl<UIToggle>("Tge_Function");
        tagLabel[TagType.Toggle] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/Lbl_Tag");
        horizontalTween = uiPrefab.GetChildControl<UITweener>("Tge_Function/PanelHorizontal/Function");
        verticalTween = uiPrefab.GetChildControl<UITweener>("Tge_Function/PanelVertical/Function");
        // The toggle's onChange drives RefreshToggle, which plays the panel tweens and recomputes
        // the combined tag.
        EventDelegate.Set(toggleFunction.onChange, RefreshToggle);

        horizontal = uiPrefab.GetChildControl<UIPanel>("Tge_Function/PanelHorizontal");
        horizontalGrid = uiPrefab.GetChildControl<UIGrid>("Tge_Function/PanelHorizontal/Function");
        divination = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Divination");
        tagLabel[TagType.Lottery] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelHorizontal/Function/Btn_Divination/Lbl_Tag");
        challenge = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Challenge");
        tagLabel[TagType.Challenge] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelHorizontal/Function/Btn_Challenge/Lbl_Tag");

        // Each unlockable button is registered in both tables so CheckEffectView can hide it until
        // unlocked and UnlockEffectMiddle can find its fly-in path.
        unlockObject[UnlockType.Challenge] = challenge.gameObject;
        effectPathName[UnlockType.Challenge] = "UnlockType_Challenge";

        btnGuardian = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Guardian");
        tagLabel[TagType.Guardian] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelHorizontal/Function/Btn_Guardian/Lbl_Tag");

        unlockObject[UnlockType.Guardian] = btnGuardian.gameObject;
        effectPathName[UnlockType.Guardian] = "UnlockType_Guardian";

        arena = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Pvp");
        tagLabel[TagType.Arena] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelHorizontal/Function/Btn_Pvp/Lbl_Tag");

        unlockObject[UnlockType.PVP] = arena.gameObject;
        effectPathName[UnlockType.PVP] = "UnlockType_PVP";

        guild = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Guild");
        tagLabel[TagType.Guild] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelHorizontal/Function/Btn_Guild/Lbl_Tag");

        unlockObject[UnlockType.Guild] = guild.gameObject;
        effectPathName[UnlockType.Guild] = "UnlockType_Guild";

        tagLabel[TagType.Friend] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelHorizontal/Function/Btn_Friend/Lbl_Tag");
        friend = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Friend");
        team = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Team");

        tagLabel[TagType.Bag] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelHorizontal/Function/Btn_Bag/Lbl_Tag");
        buttonBag = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Bag");
        btnRecyle = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelHorizontal/Function/Btn_Recyle");

        unlockObject[UnlockType.Recycle] = btnRecyle.gameObject;
        effectPathName[UnlockType.Recycle] = "UnlockType_Recycle";

        // EventDelegate.Set replaces any earlier delegate on the button, so each button opens
        // exactly one window.
        EventDelegate.Set(divination.onClick, DefaultOpen.OpenDivinationWindow);
        EventDelegate.Set(challenge.onClick, OnOpenChallengeWindow);
        EventDelegate.Set(arena.onClick, DefaultOpen.OpenArenaSelectWindow);
        EventDelegate.Set(guild.onClick, DefaultOpen.OpenGuildWindow);
        EventDelegate.Set(friend.onClick, DefaultOpen.OnGameFriendWindow);
        EventDelegate.Set(team.onClick, DefaultOpen.OpenNormalTeamWindow);
        EventDelegate.Set(buttonBag.onClick, DefaultOpen.OpenBagWindow);
        EventDelegate.Set(btnRecyle.onClick, DefaultOpen.OpenRecyleWindow);
        EventDelegate.Set(btnGuardian.onClick, DefaultOpen.OpenGuardianWindow);

        vertical = uiPrefab.GetChildControl<UIPanel>("Tge_Function/PanelVertical");
        verticalGrid = uiPrefab.GetChildControl<UIGrid>("Tge_Function/PanelVertical/Function");
        tagLabel[TagType.Cultivate] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelVertical/Function/Btn_Cultivate/Lbl_Tag");
        cultivate = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelVertical/Function/Btn_Cultivate");
        tagLabel[TagType.Hero] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelVertical/Function/Btn_Hero/Lbl_Tag");
        buttonHero = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelVertical/Function/Btn_Hero");
        tagLabel[TagType.Equip] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelVertical/Function/Btn_Equip/Lbl_Tag");
        buttonEquip = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelVertical/Function/Btn_Equip");

        unlockObject[UnlockType.Equip] = buttonEquip.gameObject;
        effectPathName[UnlockType.Equip] = "UnlockType_Equip";

        tagLabel[TagType.Task] = uiPrefab.GetChildControl<UILabelEx>("Tge_Function/PanelVertical/Function/Btn_Task/Lbl_Tag");
        buttonTask = uiPrefab.GetChildControl<UIButton>("Tge_Function/PanelVertical/Function/Btn_Task");

        unlockObject[UnlockType.Task] = buttonTask.gameObject;
        effectPathName[UnlockType.Task] = "UnlockType_Task";

        EventDelegate.Set(cultivate.onClick, DefaultOpen.OpenUpgradeWindow);
        EventDelegate.Set(buttonHero.onClick, DefaultOpen.OpenHeroWindow);
        EventDelegate.Set(buttonEquip.onClick, DefaultOpen.OpenEquipWindow);
        EventDelegate.Set(buttonTask.onClick, DefaultOpen.OpenTaskWindow);

        // Reward, gift and version-update buttons start hidden; RefreshViewRewardState and
        // RefreshVersionUpdateReward decide their visibility in OnOpen.
        btnViewReward = uiPrefab.GetChildControl<UIButton>("Btn_ClimbTowerReward");
        btnViewReward.gameObject.SetActive(false);
        EventDelegate.Set(btnViewReward.onClick, OnRewardClick);

        btnDreamGift = uiPrefab.GetChildControl<UIButton>("Btn_DreamGift");
        btnDreamGift.gameObject.SetActive(false);
        EventDelegate.Set(btnDreamGift.onClick, () => { DefaultOpen.OpenActivityWindow(ActivityType.CumulativeRecharge); });
        tagLabel[TagType.SonyActCumulativeRecharge] = uiPrefab.GetChildControl<UILabelEx>("Btn_DreamGift/Lbl_Tag");

        btnVURwdViewReward = uiPrefab.GetChildControl<UIButton>("Btn_UpdateReward");
        btnVURwdViewReward.gameObject.SetActive(false);
        EventDelegate.Set(btnVURwdViewReward.onClick, OnVersionUpdateRwdView);

        activity = uiPrefab.GetChildControl<UIButton>("Btn_Activity");
        tagLabel[TagType.Activity] = uiPrefab.GetChildControl<UILabelEx>("Btn_Activity/Lbl_Tag");
        EventDelegate.Set(activity.onClick, DefaultOpen.OnOpenActivities);

        // The championship entry and its time label start hidden; OnUpdateChampionshipEntry and
        // RefreshChampionshipTime turn them on from manager state.
        btnChampionship = uiPrefab.GetChildControl<UIButtonEx>("Btn_Championship");
        btnChampionship.gameObject.SetActive(false);
        EventDelegate.Set(btnChampionship.onClick, OnClickChampionshipBtn);
        lblChampionTime = uiPrefab.GetChildControl<UILabelEx>("Btn_Championship/Lbl_Time");
        lblChampionTime.gameObject.SetActive(false);
        tagLabel[TagType.Championship] = uiPrefab.GetChildControl<UILabelEx>("Btn_Championship/Lbl_Tag");


        shop = uiPrefab.GetChildControl<UIButton>("Btn_Mall");
        EventDelegate.Set(shop.onClick, DefaultOpen.OpenMarketShopWindow);
        tagLabel[TagType.Shop] = uiPrefab.GetChildControl<UILabelEx>("Btn_Mall/Lbl_Tag");

        level = uiPrefab.GetChildControl<UIButton>("Btn_GuanQia");
        EventDelegate.Set(level.onClick, DefaultOpen.OpenRiskLevelWindow);

        btnHappySeven = uiPrefab.GetChildControl<UIButtonEx>("Btn_HappySeven");
        EventDelegate.Set(btnHappySeven.onClick, DefaultOpen.OpenHappySevenWindow);
        tagLabel[TagType.HappySeven] = uiPrefab.GetChildControl<UILabelEx>("Btn_HappySeven/Lbl_Tag");
        btnHappySeven.gameObject.SetActive(true);

        // Each slot binds to the child named TeamRoleInfo_0 through TeamRoleInfo_4 and starts
        // empty until OnRefreshToBattleTeam fills it.
        for (int i = 0; i < roleArray.Count; i++)
        {
            roleArray[i] = new ViewAvatarGroup();
            string path = string.Format("TeamRoleInfo_{0}", i);
            roleArray[i].InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
            roleArray[i].SetCardGroupValue(null, 0);
        }
        //增加解锁
        unlockObject[UnlockType.Position_3] = roleArray[2].parent;
        unlockObject[UnlockType.Position_4] = roleArray[3].parent;
        unlockObject[UnlockType.Position_5] = roleArray[4].parent;

        tagLabel[TagType.Boss] = uiPrefab.GetChildControl<UILabelEx>("Btn_Boss/Lbl_Tag");
        btn_Boss = uiPrefab.GetChildControl<UIButton>("Btn_Boss");
        // This button uses EventDelegate.Add rather than Set, so the handler is appended to
        // whatever the prefab already holds.
        EventDelegate.Add(btn_Boss.onClick, DefaultOpen.OpenBossLevelWindow);

        // Called only after every tag label above is registered, since it calls SetTag on eight
        // tag types and SetTag indexes tagLabel directly.
        OnResetEvent();

        // The window's own panel plus both scrolling panels are registered as sub-panels of this
        // window.
        subUIPanels.Add(uiPanel);
        subUIPanels.Add(vertical);
        subUIPanels.Add(horizontal);

        //用户中心入口
        userCenter = uiPrefab.GetChildControl<UIButton>("Btn_User");

        // The user-center node is optional in the prefab; when present its visibility follows the
        // SDK's entry count.
        if (userCenter != null)
        {
            EventDelegate.Set(userCenter.onClick, BaseWindowWrapper<UserHomeWindow>.Open);
            userCenterChildCount = PluginSingleton<ThirdPlatformMgr>.Instance.getSDKUserCenterAmount();
            if (userCenterChildCount > 0)
            {
                userCenter.gameObject.SetActive(true);
            }
            else
            {
                userCenter.gameObject.SetActive(false);
            }
        }
        //奖励在线
        Transform targetTsf = uiPrefab.GetChildControl<Transform>("Btn_OnlineTime");
        // The online-reward button logic is handed the Btn_OnlineTime object and keeps its own
        // state from here on.
        onlineRwdButtonUI = new OnlineRewardButtonUI(targetTsf.gameObject);

        UISprite tempUiSparite = uiPrefab.GetChildControl<UISprite>("Btn_OnlineTime/Spt_Bg");
        tempUiSparite.SetAnchor(null, 0, 0, 0, 0);
		

        //首充按钮
        btnFirstBuy = uiPrefab.GetChildControl<UIButton>("Btn_FirstBuy");
        EventDelegate.Add(btnFirstBuy.onClick, OnFirstBuyBtnClick);

        //明星投票按钮
        rankButton = uiPrefab.GetChildControl<UIButton>("Btn_Rank");
        lblRankRedFlag = uiPrefab.GetChildControl<UILabel>("Btn_Rank/Lbl_Tag");
        EventDelegate.Add(rankButton.onClick, delegate
        {
            BaseWindowWrapper<AllRankWindow>.instance.OpenWindow(UnlockType.RankRanking);
        });

        // Registered once here and not removed in OnPreClose, so OnWindowClose keeps receiving
        // close messages while this window is closed.
        WinMsg.RegisterMsg(WinMsgType.WINDOW_AFTER_CLOSE, OnWindowClose);
		// The local-time label is looked up only under ruLocalTimeShow; UpdateInSecond checks the
		// same flag before touching it.
		if (PluginSingleton<VersionMgr>.Instance.ruLocalTimeShow)
		{
			localTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
			localTime.gameObject.SetActive(true);
		}

		//服务器时间
		if(PluginSingleton<VersionMgr>.Instance.enUseSeverTime)
		{
			// The server-time label uses the same Lbl_Time node; RefreshTime writes it every frame
			// when enUseSeverTime is on.
			lbl_ServerTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
		}
	}

    

    /// <summary>
    /// Both reward sources can open in one click: the climb-tower sweep reward window when a sweep
    /// reward is waiting, and the mercenary reward window when its list is not empty.
    /// </summary>
    private void OnRewardClick()
    {
        //首先爬塔
        if (PluginSingleton<EndlessLevelMgr>.Instance.progressInfo.data.waitSweepReward)
        {
            BaseWindowWrapper<ClimbTowerReward>.instance.OpenWnd(PluginSingleton<EndlessLevelMgr>.Instance.progressInfo.data.beginSweepLevel);
        }

        //佣兵
        if (PluginSingleton<FriendMercenaryMgr>.Instance.rewardList.Count != 0)
        {
            BaseWindowWrapper<MainRewardWindow>.instance.SetData(PluginSingleton<FriendMercenaryMgr>.Instance.rewardList);
        }
    }

    //打开首冲购买界面
    private void OnFirstBuyBtnClick()
    {
        // firstBuyType opens the first-buy window with the main-city entry point; fstBuyFinishType
        // opens the ordinary recharge window; any other value does nothing.
        if (firstBtnType == FirstBtnInfo.firstBuyType)
        {
            BaseWindowWrapper<FirstBuyWindow>.instance.enterPoint = EnterPoint.Main;
            DefaultOpen.OpenFirstBuyWindow();
        }
        else if (firstBtnType == FirstBtnInfo.fstBuyFinishType)
        {
            DefaultOpen.OpenRechargeWindow();
        }
    }

    private void OnVersionUpdateRwdView()
    {
        // Once the version-update reward is fetched the click only logs an error and opens
        // nothing.
        if (PluginSingleton<ActivityMgr>.Instance.versionUpdateRwdInfo.status == FetchStatus.Fetched)
        {
            Debug.LogError("状态错误～客户端版本更新奖励领取后,此按钮应该是隐藏状态～");
            return;
        }

        BaseWindowWrapper<UpdateRewardWindow>.instance.OpenWnd();
    }

    private void OnClickChampionshipBtn()
    {
        bool existReward = Singleton<ChampionshipMgr>.Instance.IsExistReward();
        bool needAckResult = Singleton<ChampionshipMgr>.Instance.playerInfo.autoFight;

        // When the championship has ended, no reward is waiting and no fight is still running, the
        // click shows an end message and hides the entry for good.
        if (Singleton<ChampionshipMgr>.Instance.IsChampionshipEnd() && !existReward && !Singleton<ChampionshipMgr>.Instance.IsStillFighting())
        {
            GameMessage.ShowMessage("ChampionShip_EndTip2");
            btnChampionship.gameObject.SetActive(false);
            return;
        }
        // The reward window opens only while the activity is beginning and the player is on
        // auto-fight; every other case opens the main championship window.
        if (Singleton<ChampionshipMgr>.Instance.activtyInfo.IsBeginning() && needAckResult)
            BaseWindowWrapper<ChampionshipRewardWindow>.Open();
        else
            DefaultOpen.OpenChampionshipWindow();
    }

    private void OnOpenChallengeWindow()
    {
        DefaultOpen.OpenChallengeWindow();
    }

    /// <summary>
    /// Zeroes eight tags so stale red dots do not survive a reset; tags refreshed in OnOpen are set
    /// from live data instead.
    /// </summary>
    protected override void OnResetEvent()
    {
        base.OnResetEvent();
        SetTag(TagType.Cultivate, 0);//培养
        SetTag(TagType.Bag, 0);//背包
        SetTag(TagType.Equip, 0);//装备
        SetTag(TagType.Friend, 0);//好友
        SetTag(TagType.Arena, 0);
        SetTag(TagType.Guild, 0);
        SetTag(TagType.HappySeven, 0);//开心X天
        SetTag(TagType.Guardian, 0);//龙神
    }

    /// <summary>
    /// Every subscription added here is removed in OnPreClose, so adding one means adding its
    /// matching removal there.
    /// </summary>
    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // The same battle-team refresh handles three protocol ids, so any of those replies redraws
        // the avatars.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 2, OnRefreshToBattleTeam);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 12, OnRefreshToBattleTeam);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 8, OnRefreshToBattleTeam);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 64, OnS0540_QueryEndlessInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 37, OnTeamLevelChange);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 53, OnQueryCommissionInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(4, 2, RefreshDailyValue);

        // The score request is sent on every pre-open while the flag is on; the reply handler
        // removes itself after one reply.
        if (PluginSingleton<VersionMgr>.Instance.openAppstoreScore)
            SendShowAppStoreWnd();

        // Waits for the ten-second tick instead of opening at once; ShowFirstBuy unregisters
        // itself when it runs.
        if (isShowFirstBuy && PluginSingleton<VersionMgr>.Instance.firstBuyTips)
        {
            isShowFirstBuy = false;
            OnTimeMsg.RegisterMsg(OnTimeMsgType.X10Second, ShowFirstBuy);
        }

        //Singleton重写代理注册（Event事件代替）
        WinMsg.RegisterMsg(WinMsgType.CHALLENGE_UPDATE, OnUpdateChallengeCount);

        WinMsg.RegisterMsg(WinMsgType.TASK_UPDATA, OnUpdateTaskCount);
        WinMsg.RegisterMsg(WinMsgType.ITEM_UPDATE, OnUpdateItem);
        WinMsg.RegisterMsg(WinMsgType.ACT_UPDATE_BUBBLE, OnUpdateActivityCount);
        // The friend message is subscribed only under this flag; OnOpen and OnPreClose check the
        // same flag, so the three places must change together.
        if (PluginSingleton<VersionMgr>.Instance.jpFriendActionRemind)
        {
            WinMsg.RegisterMsg(WinMsgType.FRIEND_CAHNGE, OnUpdateFriendListCount);
        }
        // Guardian experience changes reuse the challenge refresh, so they also recompute the
        // challenge tag and the combined toggle tag.
        WinMsg.RegisterMsg(WinMsgType.GUARDIAN_EXP_CHANGE, OnUpdateChallengeCount);
        WinMsg.RegisterMsg(WinMsgType.BOSS_LEVEL_UPDATE, OnUpdateBossLevel);
        WinMsg.RegisterMsg(WinMsgType.GUILD_OPEN_LEVEL, RefreshGuideLevel);
        WinMsg.RegisterMsg(WinMsgType.CHAMPIONSHIP_UPDATE_ENTRY, OnUpdateChampionshipEntry);
        WinMsg.RegisterMsg(WinMsgType.CHAMPIONSHIP_UPDATE_REWARD, OnChampionshipReward);
        WinMsg.RegisterMsg(WinMsgType.HAPPYSEVEN_UPDATE, OnUpdateHappySeven);
        WinMsg.RegisterMsg(WinMsgType.SHOP_MARKET_UPDATE, OnUpdateShopmarket);
        WinMsg.RegisterMsg(WinMsgType.WinMsg_VIPUp, OnOpenVipUpgrade);

        WinMsg.RegisterMsg(WinMsgType.GUARDIAN_UPDATE, OnUpdateGuardian);

        WinMsg.RegisterMsg(WinMsgType.DAILY_REFRESH_VALUE_EVENT, OnDailyRefreshEvent);

        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
        Launch.TimerInSecond += UpdateInSecond;
        ActivityMgr.onVUActivityIconEvent += OnVUActivityIconEvent;

        // Switches the shared resource bar to its main-city layout while this window is open.
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.Main);

        // Shows the first-buy button by version flag, then chooses its target from the negation of
        // isFirstBuyCrystal: false there makes the button open the first-buy window.
        OnSetFirstBuyBtnShow(PluginSingleton<VersionMgr>.Instance.oenFirstBuy);
        OnSetFirstBuyBtnInfo(!Singleton<ShopBuyCrystalMgr>.Instance.isFirstBuyCrystal);
        onlineRwdButtonUI.OnPreOpen();

        // The championship label drives its own refresh through UpdateCallBack; the delegate is
        // removed again in OnPreClose.
        EventDelegate.Add(lblChampionTime.UpdateCallBack, RefreshChampionshipTime);
        // The activity notice is scheduled only when guide group 0 is current, the feature flag is
        // on, and no notice is already showing.
        if (Singleton<GameGuideMgr>.Instance.curGroup == 0 && PluginSingleton<VersionMgr>.Instance.enActNotice && !ActNoticeIsShowing)
        {
            OnTimeMsg.RegisterMsg(OnTimeMsgType.X10Second, ShowActNotice);
        }

        PluginSingleton<PlayerInforMgr>.Instance.Send_QueryAdditionBuff();
        PluginSingleton<ActivityMgr>.Instance.Send_C0cb0_FateDrawInfo();

		if (PluginSingleton<VersionMgr>.Instance.enUseSeverTime)
		{
			// Added to the window manager's per-frame update, so the server clock ticks every
			// frame while open.
			EventDelegate.Add(WindowManager.Instance.onUpdate, RefreshTime);
		}
	}

    protected override void OnOpen()
    {
        base.OnOpen();

        // Refresh order matters: unlock state is applied before the tag handlers so buttons hidden
        // by CheckEffectView are already hidden when their tags are set.
        RefreshViewRewardState();
        RefreshVersionUpdateReward();
        CheckEffectView();

        // Each handler is called directly with null because none of them reads its argument; this
        // seeds every tag before any message arrives.
        OnRefreshToBattleTeam(null);
        OnUpdateTaskCount(null);
        OnUpdateItem(null);
        OnUpdateActivityCount(null);
        OnChampionshipReward(null);
        OnUpdateChampionshipEntry(null);
        if (PluginSingleton<VersionMgr>.Instance.jpFriendActionRemind)
        {
            OnUpdateFriendListCount(null);
        }
        OnUpdateChallengeCount(null);
        OnUpdateBossLevel(null);
        RefreshGuideLevel(null);
        OnUpdateHappySeven(null);
        OnUpdateShopmarket(null);
        OnUpdateGuardian(null);

        // Forcing the toggle on fires RefreshToggle through onChange, which clears the combined
        // tag and starts the function effects.
        toggleFunction.value = true;
        UIWidgetEffect.BeginEffect(this, "UI_LevelButton", level.gameObject);
        BaseWindowWrapper<WallpaperInfoWindow>.instance.OnSetSwitch(true);

        // The wallpaper window opens only if it has not already opened and has at least one entry
        // to show.
        if (!BaseWindowWrapper<WallpaperInfoWindow>.instance.hasOpen &&
            BaseWindowWrapper<WallpaperInfoWindow>.instance.OnGetToShowCount() > 0)
        {
            BaseWindowWrapper<WallpaperInfoWindow>.Open();
        }

        //首次充值特效
        if (!Singleton<ShopBuyCrystalMgr>.Instance.isFirstBuyCrystal && PluginSingleton<VersionMgr>.Instance.oenFirstBuy)
            UINormalEffect.BeginEffect(this, "UI_FirstRecharge", btnFirstBuy.gameObject, 0f, 0f, false);

        // Builds an underscore-joined string of seven values in order: platform user id, created
        // selection id, player id, player name, team level, selected server and server name; it is
        // stored on the player manager and then passed to the SDK's enter-game call.
        PluginSingleton<PlayerInforMgr>.Instance.accountMSG = string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}",
            Singleton<Account_ThirdPlatform>.Instance.UserID,
            PluginSingleton<PlayerInforMgr>.Instance.creatSelectId,
            PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id,
            PluginSingleton<PlayerInforMgr>.Instance.playerInfo.name,
            PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel,
            Singleton<LoginMgr>.Instance.selectServer,
            Singleton<LoginMgr>.Instance.serverName);

        PluginSingleton<ThirdPlatformMgr>.Instance.processEnterGame(PluginSingleton<PlayerInforMgr>.Instance.accountMSG);

        // Clears the window manager's record of opened windows each time the main city opens.
        WindowManager.Instance.recordOpenList.Clear();

        // isCheckBindStatue lives on the player manager, so this pair of SDK config queries runs
        // once per session rather than once per window open.
        if (PluginSingleton<VersionMgr>.Instance.enFaceBook && !PluginSingleton<PlayerInforMgr>.Instance.isCheckBindStatue)
        {
            PluginSingleton<PlayerInforMgr>.Instance.isCheckBindStatue = true;
            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("15_2");
            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("15_3");
        }
        RefreshDailyValue(null);

        if (PluginSingleton<VersionMgr>.Instance.ruNoBindTips)
        {
            // The level threshold comes from general config with 30 as the fallback; for example,
            // an unbound account at team level 30 or above gets the tooltip, one at level 29 does
            // not.
            int bindLimitLevel = RefGeneral.GetIntValue("BindLimitLevel", 30);
            if (!Singleton<LoginMgr>.Instance.HasBinded && PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel >= bindLimitLevel && !isPushTip)
            {
                isPushTip = true;
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("NoBindTips"));
            }
        }
    }

    /// <summary>
    /// Mirrors OnPreOpen: the same protocol handlers, window messages, timer and callbacks are
    /// removed here.
    /// </summary>
    protected override void OnPreClose()
    {
        base.OnPreClose();

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 2, OnRefreshToBattleTeam);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 12, OnRefreshToBattleTeam);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 8, OnRefreshToBattleTeam);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 64, OnS0540_QueryEndlessInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 37, OnTeamLevelChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 53, OnQueryCommissionInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(4, 2, RefreshDailyValue);

        Launch.TimerInSecond -= UpdateInSecond;
        ActivityMgr.onVUActivityIconEvent -= OnVUActivityIconEvent;

        WinMsg.UnregisterMsg(WinMsgType.CHALLENGE_UPDATE, OnUpdateChallengeCount);
        
        WinMsg.UnregisterMsg(WinMsgType.TASK_UPDATA, OnUpdateTaskCount);
        WinMsg.UnregisterMsg(WinMsgType.ITEM_UPDATE, OnUpdateItem);
        WinMsg.UnregisterMsg(WinMsgType.ACT_UPDATE_BUBBLE, OnUpdateActivityCount);
        if (PluginSingleton<VersionMgr>.Instance.jpFriendActionRemind)
        {
            WinMsg.UnregisterMsg(WinMsgType.FRIEND_CAHNGE, OnUpdateFriendListCount);
        }
        WinMsg.UnregisterMsg(WinMsgType.GUARDIAN_EXP_CHANGE, OnUpdateChallengeCount);
        WinMsg.UnregisterMsg(WinMsgType.BOSS_LEVEL_UPDATE, OnUpdateBossLevel);
        WinMsg.UnregisterMsg(WinMsgType.GUILD_OPEN_LEVEL, RefreshGuideLevel);
        WinMsg.UnregisterMsg(WinMsgType.CHAMPIONSHIP_UPDATE_ENTRY, OnUpdateChampionshipEntry);
        WinMsg.UnregisterMsg(WinMsgType.CHAMPIONSHIP_UPDATE_REWARD, OnChampionshipReward);
        WinMsg.UnregisterMsg(WinMsgType.HAPPYSEVEN_UPDATE, OnUpdateHappySeven);
        WinMsg.UnregisterMsg(WinMsgType.SHOP_MARKET_UPDATE, OnUpdateShopmarket);
        WinMsg.UnregisterMsg(WinMsgType.WinMsg_VIPUp, OnOpenVipUpgrade);

        WinMsg.UnregisterMsg(WinMsgType.GUARDIAN_UPDATE, OnUpdateGuardian);

        WinMsg.UnregisterMsg(WinMsgType.DAILY_REFRESH_VALUE_EVENT, OnDailyRefreshEvent);

        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
        onlineRwdButtonUI.OnPreClose();

        // Stops the repeating guide-level hint timer so it cannot fire while the main city is
        // closed.
        TimerCallBack.StopTimer("GuildLevelButton");
        EventDelegate.Remove(lblChampionTime.UpdateCallBack, RefreshChampionshipTime);
        if (PluginSingleton<VersionMgr>.Instance.enUseSeverTime)
        {
			EventDelegate.Remove(WindowManager.Instance.onUpdate, RefreshTime);
		}
    }

    /// <summary>
    /// Empties all avatar slots and stops the first-buy effect under the same condition OnOpen used
    /// to start it.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        for (int i = 0; i < roleArray.Count; i++)
        {
            roleArray[i].SetCardGroupValue(null, 0);
        }
        // Turns off the NGUI shade in case an unlock effect chain was still running when the
        // window closed.
        UIEffectControl.Instance.ShadeNGUI(false);
        BaseWindowWrapper<WallpaperInfoWindow>.instance.OnSetSwitch(false);
        BaseWindowWrapper<WallpaperInfoWindow>.instance.OnClearList();
        if (!Singleton<ShopBuyCrystalMgr>.Instance.isFirstBuyCrystal && PluginSingleton<VersionMgr>.Instance.oenFirstBuy)
        {
            UINormalEffect.StopEffect(btnFirstBuy.gameObject);
        }
    }

    public override void OnReturn()
    {
        // When SDK config entry "14" returns "1" the game exits at once; any other value asks
        // first, with cancel doing nothing.
        if (PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("14") != "1")
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                GameMessage.GetLang("Exist_Tips"),
                GameMessage.GetLang("ExitGame"),
                GameMessage.GetLang("$cancel"),
                PluginSingleton<ThirdPlatformMgr>.Instance.processExitGame, UnityEngineExtends.DoNothing);
        }
        else
        {
            PluginSingleton<ThirdPlatformMgr>.Instance.processExitGame();
        }
    }

    #region 事件
    /// <summary>
    /// Tweens play forward when the toggle is off and in reverse when it is on, so both panels move
    /// together.
    /// </summary>
    private void RefreshToggle()
    {
        horizontalTween.Play(!toggleFunction.value);
        verticalTween.Play(!toggleFunction.value);


        // While collapsed, the toggle shows the sum of every stored tag except its own, Activity
        // and Boss, which sit outside the panels; for example Task 2, Bag 1 and Activity 1 give a
        // toggle count of 3.
        if (!toggleFunction.value)
        {
            int cnt = 0;
            foreach (KeyValuePair<TagType, int> kvp in tagCount)
            {
                if (kvp.Key == TagType.Toggle
                    || kvp.Key == TagType.Activity
                    || kvp.Key == TagType.Boss)
                {
                    //不统计这些图标
                    continue;
                }
                cnt += kvp.Value;
            }

            SetTag(TagType.Toggle, cnt);
        }
        else
        {
            // When expanded, the individual button tags are visible, so the combined tag is
            // cleared.
            SetTag(TagType.Toggle, 0);
        }

        RefreshFunctionEffect(toggleFunction.value);
    }

    /// <summary>
    /// Runs on open and again at the end of each unlock chain, so queued unlocks play one at a time
    /// until PullReadyUnlock returns Null.
    /// </summary>
    public void CheckEffectView()
    {
        //增加新解锁
        currentUnlock = PluginSingleton<UnlockFunctionMgr>.Instance.PullReadyUnlock(new List<UnlockType>(unlockObject.Keys));
        // Guide circle on the challenge button when any of five equip or formation unlocks is
        // ready and challenge itself is unlocked.
        if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.Formation) ||
            PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.GemIdentify) ||
            PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.EquipForge) ||
            PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.EquipInlay) ||
            PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.EquipStrengthen))
        {
            if (PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(UnlockType.Challenge))
                UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", challenge.gameObject, true);
        }

        // Same pattern for the arena button, driven by four other ready unlocks and the PVP
        // unlock.
        if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.DailyQuest) ||
            PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.VIP) ||
            PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.Friend) ||
            PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyUnlock(UnlockType.Semimonthly))
        {
            if (PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(UnlockType.PVP))
                UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", arena.gameObject, true);
        }

        // Each unlockable object has BeginTween applied before the new unlock is finished and its
        // effect started.
        foreach (KeyValuePair<UnlockType, GameObject> kvp in unlockObject)
        {
            kvp.Value.BeginTween(true, true);
        }

        // FinishUnlock runs before visibility is applied, so the loop below already treats the
        // pulled unlock as unlocked and shows its object.
        if (currentUnlock != UnlockType.Null)
        {
            PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(currentUnlock);
            UnlockEffectFirst();
        }
        foreach (KeyValuePair<UnlockType, GameObject> kvp in unlockObject)
        {
            kvp.Value.SetActive(PluginSingleton<UnlockFunctionMgr>.Instance.CheckUnlock(kvp.Key));
        }

        // Hidden buttons leave gaps until the grids reposition, so both grids are laid out after
        // visibility changes.
        horizontalGrid.Reposition();
        verticalGrid.Reposition();
    }
    /// <summary>
    /// First stage of the unlock chain: shades NGUI input, plays the opening effect and chains
    /// UnlockEffectMiddle on its OnFinished.
    /// </summary>
    private void UnlockEffectFirst()
    {
        UIEffectControl.Instance.ShadeNGUI(true);

        UINormalEffect tempNormalEffet;

        // Function buttons start their effect at the toggle and fade their object in from alpha 0
        // to 1 over half a second; team positions play a position effect on the avatar slot with a
        // 1.5 second delay.
        switch (currentUnlock)
        {
            case UnlockType.PVP:
            case UnlockType.Equip:
            case UnlockType.Guild:
            case UnlockType.Recycle:
            case UnlockType.Task:
            case UnlockType.Challenge:
            case UnlockType.Guardian:
                SoundManager.instance.PlaySound("UI_UnlockFunction_1", 0);
                tempNormalEffet = UINormalEffect.BeginEffect(this, "UI_UnlockFunction_1", toggleFunction.gameObject, 0, 0.2f, true);
                EventDelegate.Add(tempNormalEffet.OnFinished, UnlockEffectMiddle);
                TweenAlpha tempTween = TweenAlpha.Begin(unlockObject[currentUnlock], 0.5f, 1.0f);
                tempTween.from = 0f;
                unlockObject[currentUnlock].ResetTween(true);
                break;
            case UnlockType.Position_3:
            case UnlockType.Position_4:
            case UnlockType.Position_5:
                tempNormalEffet = UINormalEffect.BeginEffect(this, "UI_UnlockPosition_1", unlockObject[currentUnlock], 0f, 1.5f, true);
				EventDelegate.Add (tempNormalEffet.OnFinished, UnlockEffectMiddle);
                break;
        }
    }

    /// <summary>
    /// Second stage: function buttons get an effect that flies along the iTween path named in
    /// effectPathName for one second after a half-second delay; positions go straight to the last
    /// stage.
    /// </summary>
    private void UnlockEffectMiddle()
    {
        switch (currentUnlock)
        {
            case UnlockType.PVP:
            case UnlockType.Equip:
            case UnlockType.Guild:
            case UnlockType.Recycle:
            case UnlockType.Null:
			case UnlockType.Task:
			case UnlockType.Challenge:
			case UnlockType.Guardian:
             {
				SoundManager.instance.PlaySound("UI_UnlockFunction_2", 0.5f);
                UIPathEffect tempPath = UIPathEffect.BeginEffect(this, "UI_UnlockFunction_2", toggleFunction.gameObject
                    , iTween.Hash("path", iTweenPath.GetPath(effectPathName[currentUnlock]), "time", 1.0f, "delay", 0.5f), true);
                EventDelegate.Add(tempPath.OnFinished, UnlockEffectEnd);
            }
                break;
            case UnlockType.Position_3:
            case UnlockType.Position_4:
            case UnlockType.Position_5:
                UnlockEffectEnd();
                break;
        }
    }

    /// <summary>
    /// Final stage: effects land on the unlocked object, the shade is lifted, and a challenge
    /// update message carries the unlock's name.
    /// </summary>
    private void UnlockEffectEnd()
    {
        switch (currentUnlock)
        {
            case UnlockType.PVP:
            case UnlockType.Equip:
            case UnlockType.Guild:
            case UnlockType.Recycle:
            case UnlockType.Null:
            case UnlockType.Task:
			case UnlockType.Challenge:
			case UnlockType.Guardian:
				{
					unlockObject[currentUnlock].BeginTween(true, true);
					SoundManager.instance.PlaySound("UI_UnlockFunction_3", 0);
					UINormalEffect.BeginEffect(this, "UI_UnlockFunction_3", unlockObject[currentUnlock], 0, 0.0f, true);
					UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", unlockObject[currentUnlock], true);
					break;
				}
            case UnlockType.Position_3:
            case UnlockType.Position_4:
            case UnlockType.Position_5:
                break;
        }
        UIEffectControl.Instance.ShadeNGUI(false);

        //解锁结束后发送挑战状态刷新
        WinMsg.SendMsg(WinMsgType.CHALLENGE_UPDATE, currentUnlock.ToString());
        // Re-entering CheckEffectView pulls the next ready unlock, so several pending unlocks play
        // back to back.
        CheckEffectView();
    }

    //任务刷新
    void OnUpdateTaskCount(object[] _objs)
    {
        // Sums reachable daily tasks with achievement and level tasks; for example 2 daily and 1
        // achievement task give a tag of 3.
        int cnt = 0;
        //今日任务
        cnt += Singleton<TaskMgr>.Instance.GetReachCnt();
        //成就任务
        cnt += Singleton<AchivementMgr>.Instance.GetReachCnt(TaskType.Achivement);
        cnt += Singleton<AchivementMgr>.Instance.GetReachCnt(TaskType.Level);

        SetTag(TagType.Task, cnt);
        // The combined toggle tag is recomputed because the task count is one of its inputs.
        RefreshToggle();
    }



    void RefreshBagTag()
    {
        int cnt = 0;
        // The bag tag is the count of mergeable bag items reported by the item manager.
        cnt += PluginSingleton<ItemMgr>.Instance.GetBagCanMerge(); //背包
        SetTag(TagType.Bag, cnt);
    }

    void RefreshEquipTag()
    {
        SetTag(TagType.Equip, PluginSingleton<ItemMgr>.Instance.GetRefineCnt());    //装备
    }

    /// <summary>
    /// Each of four team checks adds at most 1, so the hero tag ranges from 0 to 4.
    /// </summary>
    void RefreshHeroTag()
    {
        int cnt = 0;
        if (PluginSingleton<CardTeamMgr>.Instance.normalTeam.HasRuneToTeam()) cnt++;//符文
        if (PluginSingleton<CardTeamMgr>.Instance.normalTeam.HasCanStarUp()) cnt++;//精灵升星
        if (PluginSingleton<CardTeamMgr>.Instance.normalTeam.HasCanQualityUp()) cnt++;//精灵升阶
        if (PluginSingleton<CardTeamMgr>.Instance.normalTeam.HasCanUpRedGrade()) cnt++;
        SetTag(TagType.Hero, cnt);
    }

    void RefreshCultivateTag()
    {
        int cnt = 0;
        // The cultivate tag can only become 1 once the hallows unlock is ready or done and a camp
        // hallow can upgrade.
        if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.unlockHallows, false))
        {
            if (PluginSingleton<HallowMgr>.Instance.IsCampHallowCanUpgrade())
                ++cnt;
        }
        SetTag(TagType.Cultivate, cnt);
    }

    /// <summary>
    /// Item changes refresh the lottery, hero, bag, equip and cultivate tags together, then the
    /// combined toggle tag; the lottery tag counts two free draws, up to 2.
    /// </summary>
    void OnUpdateItem(object[] _objs)
    {
        int cnt = 0;
        if (Singleton<LotteryMgr>.Instance.rareFree) cnt += 1;//初级抽卡免费
        if (Singleton<LotteryMgr>.Instance.elementFree) cnt += 1;//元素抽卡免费
        SetTag(TagType.Lottery, cnt);
        RefreshHeroTag();
        RefreshBagTag();
        RefreshEquipTag();
        RefreshCultivateTag();
        RefreshToggle();
    }

    /// <summary>
    /// The activity tag is at most 1; the guild tag is 0 outside a guild and at most 3 inside.
    /// </summary>
    void OnUpdateActivityCount(object[] _objs)
    {
        //活动中心红点
        int cnt = 0;
        if (PluginSingleton<ActivityMgr>.Instance.CheckActivityRedTagShow())
        {
            ++cnt;
        }
        SetTag(TagType.Activity, cnt);

        //公会红点
        cnt = 0;
        if (PluginSingleton<GuildMgr>.Instance.guildInfo.sid > 0)
        {
            if (PluginSingleton<ActivityMgr>.Instance.CheckHasActivityTODO(eActivityType.Guild_InperilBoss))
            {
                ++cnt;
            }
            if (PluginSingleton<GuildMgr>.Instance.ShowTotalTip())
            {//公会福利领取
                ++cnt;
            }
            // Adds 1 when today's guild-welfare count is below the allowed times; for example
            // allowed 2 and received 1 gives 1.
            if (PluginSingleton<GeneralDefine>.Instance.WelfarePrizeRecieveTimes > PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.Guild_GuildWelfare))
            {
                ++cnt;
            }
        }
        SetTag(TagType.Guild, cnt);
    }

    void OnChampionshipReward(object[] _objs)
    {
        int cnt = 0;
        if (Singleton<ChampionshipMgr>.Instance.playerInfo.rewardStatus)
        {
            ++cnt;
        }
        SetTag(TagType.Championship, cnt);
    }

    void OnUpdateChampionshipEntry(object[] _objs)
    {
        // The entry is visible while the event is in its show window, a reward is waiting, or a
        // fight is still running.
        bool isOpen = Singleton<ChampionshipMgr>.Instance.IsTimeToShow();
        bool existReward = Singleton<ChampionshipMgr>.Instance.IsExistReward();
        bool isFighting = Singleton<ChampionshipMgr>.Instance.IsStillFighting();
        btnChampionship.gameObject.SetActive(isOpen || existReward || isFighting);

        RefreshChampionshipTime();
    }

    void OnUpdateHappySeven(object[] _objs)
    {
        // The icon type both shows the button and decides the tag: only IconShowTypeHasReward
        // lights the dot, and the effect plays whenever the icon is visible.
        IconShowType icon = PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.HappySeven);
        btnHappySeven.gameObject.SetActive(icon != IconShowType.eIST_No);
        SetTag(TagType.HappySeven, icon == IconShowType.IconShowTypeHasReward ? 1 : 0);
        if (icon != IconShowType.eIST_No)
            UIWidgetEffect.BeginEffect(this, "UI_HappyServen", btnHappySeven.gameObject, true);
        else
            UIWidgetEffect.StopEffect(btnHappySeven.gameObject);
    }
    void OnOpenVipUpgrade(object[] _objs)
    {
        // Runs only until the shop-forward guide group is finished, which it then marks done, so
        // the VIP tip appears once.
        if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide((int)GroupGuide.shopForward))
        {
            BaseWindowWrapper<NpcGuideWindow>.instance.OpenNpcGuide("PrivilegeTip");
            UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", shop.gameObject, true);
            Singleton<GameGuideMgr>.Instance.FinishGuideGroup((int)GroupGuide.shopForward, true);
        }
    }
    /// <summary>
    /// Shop tag adds the market's own red-tag count, one for a new gift and one for any data-shop
    /// fetch; it also refreshes the activity and guild tags.
    /// </summary>
    void OnUpdateShopmarket(object[] _objs)
    {
        int cnt = 0;

        //神秘商店
        cnt += PluginSingleton<ShopMarketMgr>.Instance.GetRedTagCount();

        if (PluginSingleton<ShopMarketMgr>.Instance.viewNewGift) ++cnt;

        //数据商店
        if (PluginSingleton<PlayerInforMgr>.Instance.CheckHasAnyFetch())
        {
            ++cnt;
        }

        SetTag(TagType.Shop, cnt);

        OnUpdateActivityCount(null);
    }

    void OnUpdateGuardian(object[] _objs)
    {
        int cnt = 0;
        // Guardian tag is 1 when either an upgrade or a chip combine is possible, never more.
        if (PluginSingleton<GuardianMgr>.Instance.IsGuardianCanUpDate() || PluginSingleton<GuardianMgr>.Instance.IsGuardianChipReadyCompand())
            cnt++;
        SetTag(TagType.Guardian, cnt);
    }

    void OnDailyRefreshEvent (object[] _objs)
    {
        // Expects the changed value type as the first element; only the cumulative-recharge value
        // is handled, mirroring the tag rule in RefreshViewRewardState.
        DailyRefresh_ValueType type = (DailyRefresh_ValueType)_objs[0];
        if(type == DailyRefresh_ValueType.MainCity_SonyAct_CumulativeRecharge)
        {
            int cnt = 0;
            if (btnDreamGift.gameObject.activeSelf &&
                PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.MainCity_SonyAct_CumulativeRecharge) == 0 )
            {
                ++cnt;
            }
            SetTag(TagType.SonyActCumulativeRecharge, cnt);
        }
    }

    private void RefreshChampionshipTime()
    {
        // Remaining seconds before the championship begins; positive values pick a long or short
        // format at one day, so 90000 seconds uses SecondsToTime_One and 3600 uses
        // SecondsToTime_Twe.
        int second = Singleton<ChampionshipMgr>.Instance.GetBeginRemain();
        bool isEnd = Singleton<ChampionshipMgr>.Instance.activtyInfo.IsEnd();

        lblChampionTime.gameObject.SetActive(true);

        if (second > 0)
        {
            lblChampionTime.gameObject.SetActive(true);
            lblChampionTime.color = Color.white;

            string str = string.Empty;
            if (second >= 24 * 3600)
            {
                str = TimeUtil.SecondsToTime_One(second);
            }
            else
            {
                str = TimeUtil.SecondsToTime_Twe(second);
            }

            lblChampionTime.text = GameMessage.GetLang("ChampionShip_OpenTip", str);
        }
        else if (!isEnd && !Singleton<ChampionshipMgr>.Instance.playerInfo.applyStatus)
        {
            lblChampionTime.gameObject.SetActive(true);
            lblChampionTime.text = GameMessage.GetLang("ChampionShip_CanSignup");
            lblChampionTime.color = Color.green;
        }
        else if (isEnd && Singleton<ChampionshipMgr>.Instance.playerInfo.rewardStatus)
        {
            lblChampionTime.gameObject.SetActive(true);
            lblChampionTime.text = GameMessage.GetLang("CanGetReward");
            lblChampionTime.color = Color.green;
        }
        else
        {
            lblChampionTime.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 好友列表改变时刷新主城图标
    /// </summary>
    /// <param name="_objs"></param>
    public void OnUpdateFriendListCount(object[] _objs)
    {
        // Pending friend requests alone light the dot, even with an empty friend list; otherwise
        // the loop stops at the first friend who can send or receive.
        int cnt = PluginSingleton<FriendMgr>.Instance.friendReqList.Count;
        int redFlag = cnt > 0 ? 1 : 0;
        foreach (core.FriendInfo.data data in PluginSingleton<FriendMgr>.Instance.friendList)
        {
            if (data.recvEnable || cnt > 0 || data.sendEnable)//是否能收精灵，好友请求，能送心
            {
                redFlag = 1;
                break;
            }
            else
                redFlag = 0;
        }

        SetTag(TagType.Friend, redFlag);
    }

    /// <summary>
    /// 挑战刷新
    /// </summary>
    /// <param name="_objs"></param>
    void OnUpdateChallengeCount(object[] _objs)
    {
        int cnt = 0;
        // Any positive challenge count becomes 1, so this tag is a plain on or off dot.
        cnt += (PluginSingleton<ChallengeMgr>.Instance.CaluChallengeCnt() > 0) ? 1 : 0;
        SetTag(TagType.Challenge, cnt);
        RefreshToggle();
    }

    /// <summary>
    /// boss等级刷新
    /// </summary>
    /// <param name="_objs"></param>
    void OnUpdateBossLevel(object[] _objs)
    {
        // The boss button is enabled only after the boss guide and when bosses plus prizes exceed
        // zero; for example 0 bosses and 2 prizes enable it with no effect but tag 1.
        bool bossGuideFinish = Singleton<GameGuideMgr>.Instance.AlreadyGuide((int)GroupGuide.bossLevelInit);
        btn_Boss.isEnabled = ((Singleton<BossLevelMgr>.Instance.BossCount + Singleton<BossLevelMgr>.Instance.PrizeCount) > 0 && bossGuideFinish);
        //boss特效刷新
        if (Singleton<BossLevelMgr>.Instance.BossCount > 0 && bossGuideFinish)
        {
            UIWidgetEffect.BeginEffect(this, "UI_BossEffect_1", btn_Boss.gameObject);
        }
        else
        {
            UIWidgetEffect.StopEffect(btn_Boss.gameObject);
        }
        int cnt = 0;
        if (Singleton<BossLevelMgr>.Instance.BossCount == 0 && Singleton<BossLevelMgr>.Instance.PrizeCount > 0 && bossGuideFinish)
        {
            cnt++;
        }
        SetTag(TagType.Boss, cnt);
    }

    void RefreshGuideLevel(object[] _objs)
    {
        // The level progress is read before the guide check but only used after it; a null
        // progress means that level has no record yet, which starts the guide circle.
        LevelProgressInfo _porgress = PluginSingleton<LevelMgr>.Instance.GetLevelProgress(10153);

        //引导完成后才显示
        if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide((int)GroupGuide.GEttingSunTowel))
        {
            return;
        }

        if (_porgress == null)
        {
            UINormalEffect.BeginEffect(this, "UI_GuideCircle", level.gameObject, 0, 0, true);
        }
        else
        {
            UINormalEffect.StopEffect(level.gameObject);
        }

        // The hint counter is saved locally, so at most three hints ever show; with a saved value
        // of 1 the timer shows two more and stops.
        int _value = LocalSave.GetInt("GuildLevelButton");
        if (_value < 3)
        {
            TimerCallBack.StartTimer("GuildLevelButton", 3.0f, true, GuildLevelButton);
        }
    }

    /// <summary>
    /// Timer callback every three seconds: bumps the saved counter, shows the hint and stops the
    /// timer once the counter reaches 3.
    /// </summary>
    void GuildLevelButton()
    {
        int _value = LocalSave.GetInt("GuildLevelButton");
        _value++;
        LocalSave.SetInt("GuildLevelButton", _value);
        GameMessage.ShowMessage("GuideLevelButton");
        if (_value >= 3)
        {
            TimerCallBack.StopTimer("GuildLevelButton");
        }
    }

    /// <summary>
    /// During a guide group the detail window shows the initial card; otherwise it shows the first
    /// battle slot.
    /// </summary>
    public void OpenHeroWindowEvent(CardDetailType _type)
    {
        if (Singleton<GameGuideMgr>.Instance.inGuideGroup)
            BaseWindowWrapper<CardDetailWindow>.instance.OpenWindow(
                PluginSingleton<CardListMgr>.Instance.GetInitCard(),
                _type);
        else
            BaseWindowWrapper<CardDetailWindow>.instance.OpenWindow(
                PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordBattle[0],
                _type);
    }

    /// <summary>
    /// The packet is not read, which is why OnOpen can call this with null.
    /// </summary>
    public void OnRefreshToBattleTeam(CrystalNetClient.NetworkPacket _pack)
    {
        // All five slots are cleared first so an emptied team position does not keep its old card.
        for (int i = 0; i < roleArray.Count; i++)
        {
            roleArray[i].SetCardGroupValue(null, 0);
        }
        // Battle slots 0 to 3 show cards from the first four battle records, drawn one depth below
        // the window.
        for (var i = 0; i != 4; i++)
        {
            CardInfo card = PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordBattle[i];
            roleArray[i].SetCardGroupValue(card, Depth - 1);
        }

        // Slot 4 shows one random non-null card from the first three reserve slots, so it can
        // change on each refresh; for example reserves A, null, B give A or B with equal chance,
        // and with no reserve card the slot stays empty.
        for (int i = 4; i != 5; i++)
        {
            List<CardInfo> resPosition = new List<CardInfo>();
            for (int j = 0; j != 3; j++)
            {
                CardInfo card = PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordReserve[j];
                if (card != null)
                {
                    resPosition.Add(card);
                }

            }
            if (resPosition.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, resPosition.Count);
                roleArray[i].SetCardGroupValue(resPosition[index], Depth - 1);
            }
        }
    }

    private void RefreshViewRewardState()
    {
        // The view-reward button shows when a sweep reward is waiting or the mercenary reward list
        // is not empty.
        bool showViewRewardButton = (PluginSingleton<EndlessLevelMgr>.Instance.progressInfo.data.waitSweepReward ||
          PluginSingleton<FriendMercenaryMgr>.Instance.rewardList.Count != 0);
        btnViewReward.gameObject.SetActive(showViewRewardButton);

        // The gift button never shows alongside the view-reward button; it also needs a visible
        // activity icon and the gift unlock ready or done.
        bool showDreamGift = !showViewRewardButton &&
            PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.CumulativeRecharge) != IconShowType.eIST_No &&
            PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.MainCity_SonyActAccRecharge, false);
        btnDreamGift.gameObject.SetActive(showDreamGift);

        int cnt = 0;
        // The gift dot lights only while the button is visible and today's stored value is still
        // 0.
        if (showDreamGift && PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.MainCity_SonyAct_CumulativeRecharge) == 0)
        {
            ++cnt;
        }
        SetTag(TagType.SonyActCumulativeRecharge, cnt);
    }

    private void RefreshVersionUpdateReward()
    {
        btnVURwdViewReward.gameObject.SetActive(
            PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.VersionUpdate) != IconShowType.eIST_No);
    }

    /// <summary>
    /// Opening starts the divination effects at 0.8 scale plus guide circles for pending hero,
    /// recycle and cultivate guides; closing stops the divination, hero and recycle effects.
    /// </summary>
    private void RefreshFunctionEffect(bool _open)
    {
        if (_open)
        {
            UIWidgetEffect tempEffect = UIWidgetEffect.BeginEffect(this, "UI_choukadibu", divination.gameObject);
            tempEffect.transform.localScale *= 0.8f;

            tempEffect = UIWidgetEffect.BeginEffect(this, "UI_choukaqiu", divination.transform.GetChild(0).gameObject, true);
            tempEffect.transform.localScale *= 0.8f;

            if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide((int)GroupGuide.fightDoubleClick)
                && PluginSingleton<CardTeamMgr>.Instance.normalTeam.HasCanQualityUp())
            {
                UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", buttonHero.gameObject, true);
            }

            if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide((int)GroupGuide.starLvAdd)
                && PluginSingleton<CardTeamMgr>.Instance.normalTeam.HasCanStarUp())
            {
                UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", buttonHero.gameObject, true);
            }

            // The recycle circle needs the button visible and either the forge-make unlock with
            // its guide unseen or the confusion unlock with its guide unseen.
            if (btnRecyle.gameObject.GetActive())
            {
                if (((PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.EquipForgeMake, false)
                    && !Singleton<GameGuideMgr>.Instance.AlreadyGuide((int)GroupGuide.recyleSub1))
                    || (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Confusion, false)
                    && !Singleton<GameGuideMgr>.Instance.AlreadyGuide((int)GroupGuide.recyleSub2))))
                {
                    UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", btnRecyle.gameObject, true);
                }
            }
            if (cultivate.gameObject.GetActive() && PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Weapon, false)
                && !Singleton<GameGuideMgr>.Instance.AlreadyGuide((int)GroupGuide.GuideWeaponStar))
            {
                UIWidgetEffect.BeginEffect(this, "UI_GuideCircle", cultivate.gameObject, true);
            }
        }
        else
        {
            UIWidgetEffect.StopEffect(divination.gameObject);
            UIWidgetEffect.StopEffect(divination.transform.GetChild(0).gameObject);
            UIWidgetEffect.StopEffect(buttonHero.gameObject);
            UIWidgetEffect.StopEffect(btnRecyle.gameObject);
        }
    }

    /// <summary>
    /// Endless-level query replies only refresh the reward and gift buttons.
    /// </summary>
    private void OnS0540_QueryEndlessInfo(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshViewRewardState();
    }

    private void OnTeamLevelChange(CrystalNetClient.NetworkPacket _msg)
    {
        BaseWindowWrapper<LevelUpWindow>.instance.OpenLevelChangeWindow(UnityEngineExtends.DoNothing);
    }

    private void OnQueryCommissionInfo(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshViewRewardState();
    }

    /// <summary>
    /// The rank dot shows while votes remain today and the rank feature is unlocked; for example a
    /// VIP maximum of 3 with 1 used leaves 2, so the dot shows.
    /// </summary>
    private void RefreshDailyValue(CrystalNetClient.NetworkPacket _msg)
    {
        lblRankRedFlag.gameObject.SetActive(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.vipLevel.StatueVoteMaxCount - 
            PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.Star_Guess_Vote)> 0
            && PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.RankRanking,false));
    }

    /// <summary>
    /// Runs every second but only under ruLocalTimeShow, the same flag that made
    /// OnInitUIControlLogic fetch localTime; shows server time as hours and minutes.
    /// </summary>
    private void UpdateInSecond()
    {
		if (!PluginSingleton<VersionMgr>.Instance.ruLocalTimeShow)
			return;
		UILabelEx lable = localTime;
		string time = PluginSingleton<VersionMgr>.Instance.serverNow.ToString("HH:mm");
		localTime.text = time;
		lable.text = time;
	}

    /// <summary>
    /// Activity manager event that directly shows or hides the version-update reward button.
    /// </summary>
    private void OnVUActivityIconEvent(bool _show)
    {
        btnVURwdViewReward.gameObject.SetActive(_show);
    }

    #endregion

    /// <summary>
    /// Records the count, shows the label only when the count is above zero and clears its text, so
    /// tags are plain dots; zero or negative counts hide it.
    /// </summary>
    private void SetTag(TagType _type, int _cnt)
    {
        bool show = _cnt > 0 ? true : false;
        tagCount[_type] = _cnt;
        tagLabel[_type].SetActive(show);
        tagLabel[_type].text = string.Empty;

        // For the lottery tag under the red-point flag, a red-point effect child is created on
        // first use and afterwards only toggled with the tag.
        if (PluginSingleton<VersionMgr>.Instance.divRedPointEffect && _type == TagType.Lottery)
        {
            UINormalEffect normalEffect = tagLabel[_type].gameObject.GetChildControl<UINormalEffect>("UI_RedPoint");
            if (normalEffect == null)
            {
                normalEffect = UINormalEffect.BeginEffect(this, "UI_RedPoint", tagLabel[_type].gameObject, 0f, 0f, true);
            }

            if (show)
            {
                normalEffect.gameObject.SetActive(true);
            }
            else
            {
                normalEffect.gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Sends a level-change display request with opening the main window as its callback.
    /// </summary>
    public void ReturnCityMainWindow()
    {
        Send.SendMsg(SendType.MainWindowShowLevelChange, new System.Action(DefaultOpen.OpenMainWindow));
    }

    public void OnSetFirstBuyBtnShow(bool _show)
    {
        // The online-reward button plays its move animation only when hiding while the button
        // component is still enabled.
        if (btnFirstBuy.enabled != _show && !_show)
        {
            onlineRwdButtonUI.PlayeMoveAnim();
        }
        btnFirstBuy.gameObject.SetActive(_show);
    }

    /// <summary>
    /// True selects the first-buy target and activity sprite; false selects the recharge target and
    /// plain sprite.
    /// </summary>
    public void OnSetFirstBuyBtnInfo(bool _isFirstFinish)
    {
        if (_isFirstFinish)
        {
            firstBtnType = FirstBtnInfo.firstBuyType;
            btnFirstBuy.normalSprite = "btn_RechargeActivity";
        }
        else
        {
            firstBtnType = FirstBtnInfo.fstBuyFinishType;
            btnFirstBuy.normalSprite = "btn_Recharge";
        }
    }

    /// <summary>
    /// The one-shot reply handler is registered right after sending, and ShowAppStoreWnd removes it
    /// on the first reply.
    /// </summary>
    public void SendShowAppStoreWnd()
    {
        Launch.session.Send(make_C1050_AppStoreScoreRequest.Make());
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 80, ShowAppStoreWnd);
    }

    private void ShowAppStoreWnd(CrystalNetClient.NetworkPacket _msg)
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 80, ShowAppStoreWnd);
        // The window opens only when the reply's open field is true; under tipsWriteComment the
        // link comes from the write-comment URL table, otherwise the window's built-in store link
        // is used.
        S_AppStoreScoreRequest.data tempData = _msg.GetPacketData<S_AppStoreScoreRequest.data>();
        if (tempData.open == true)
        {
            BaseWindowWrapper<AppStoreScoreWindow>.Open();
            if (PluginSingleton<VersionMgr>.Instance.tipsWriteComment)
            {
                var code = "KR2";
                string url = RefWriteCommentUrlList.GetRef(code).Url;
                BaseWindowWrapper<AppStoreScoreWindow>.instance.InitAndroid(url);
            }
            else
                BaseWindowWrapper<AppStoreScoreWindow>.instance.InitAppstore(AppStoreScoreWindow.APPSTORE_URL);
        }
    }

    /// <summary>
    /// Shows the limited bag window once per isShowWnd setting by clearing the flag after showing.
    /// </summary>
    private void ShowDirectBuy(object[] _objs)
    {
        if (Singleton<KrLimitBagMgr>.Instance.isShowWnd)
        {
            Singleton<KrLimitBagMgr>.Instance.ShowWnd();
            Singleton<KrLimitBagMgr>.Instance.isShowWnd = false;
        }
    }

    /// <summary>
    /// Unregisters itself first, so it runs once even when it returns early; below the configured
    /// level (default 6) nothing shows and it is not scheduled again by this instance.
    /// </summary>
    public void ShowFirstBuy(object[] _objs)
    {
        OnTimeMsg.UnregisterMsg(OnTimeMsgType.X10Second, ShowFirstBuy);
        int openLevel = RefGeneral.GetIntValue("KRPopupGiftOpenLevel", 6);
        if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel < openLevel)
            return;

        // The first-buy popup needs the tips flag, the city scene, no popup already today and the
        // button in first-buy mode.
        if (PluginSingleton<VersionMgr>.Instance.firstBuyTips &&
            Singleton<StageMgr>.Instance.GameScene == GameStage.City &&
            FirstBuyWindow.isTipsFirstBuyToday() == false &&
            BaseWindowWrapper<MainWindow>.instance.firstBtnType == FirstBtnInfo.firstBuyType)
        {
            BaseWindowWrapper<FirstBuyWindow>.instance.enterPoint = EnterPoint.Main;
            DefaultOpen.OpenFirstBuyWindow();
            isShowingFirstBuy = true;
        }

        // When the first-buy popup did not open, the limited bag is tried instead at the same
        // tick.
        if (!isShowingFirstBuy)
        {
            ShowDirectBuy(_objs);
        }
    }

    /// <summary>
    /// When the auto-opened first-buy window closes, the limited bag is scheduled on the ten-second
    /// tick and the showing flag is cleared.
    /// </summary>
    void OnWindowClose(object[] _objs)
    {
        if (PluginSingleton<VersionMgr>.Instance.krPopupGift && isShowingFirstBuy && typeof(FirstBuyWindow) == _objs[0].GetType())
        {
            OnTimeMsg.RegisterMsg(OnTimeMsgType.X10Second, ShowDirectBuy);
            isShowingFirstBuy = false;
        }
    }

    /// <summary>
    /// Removes itself once the notice is shown; with the flag off it stays registered and does
    /// nothing.
    /// </summary>
    public void ShowActNotice(object[] _objs)
    {
        if (PluginSingleton<VersionMgr>.Instance.enActNotice)
        {
            OnTimeMsg.UnregisterMsg(OnTimeMsgType.X10Second, ShowActNotice);
            BaseWindowWrapper<ActNoticeWindow>.instance.SetType();
        }
    }
	/// <summary>
	/// Called every frame while open under enUseSeverTime; shows server time with seconds.
	/// </summary>
	private void RefreshTime()
	{
		lbl_ServerTime.text = PluginSingleton<VersionMgr>.Instance.serverNow.ToString("HH:mm:ss");
	}


}
