/*
 * Runs the in-battle HUD: it binds prefab children once, then listens for battle events through
 * Send, Req and WinMsg and for chat packets, and updates hero slots, the boss bar, ranks, timers
 * and toggles as they arrive. InitCombatWindow registers the handlers and calls ResetWindowView,
 * which reads controls bound in OnInitUIControlLogic, so binding must come first. ResetWindowView
 * queues one-shot actions on LoadingWindow's pre-close callback, on the shade fade's onFinished
 * and on OpenFightWindow's close callback, which start each dungeon type's battle. Living heroes
 * are kept in skillList keyed by actor sid, and a skill cast starts one shared cooldown across
 * every slot. OnPreClose removes what InitCombatWindow and OnOpen registered, and OnClose saves
 * the auto-battle choices to CombatMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// 战斗界面
/// 用于战斗中的信息显示
/// </summary>
public class CombatWindow : BaseWindowWrapper<CombatWindow>
{
    /// <summary>
    /// RefreshCondition caps the shown conditions at this count, one for each of the three
    /// condition labels bound below.
    /// </summary>
    private const int MaxConditionShow = 3;
    /// <summary>
    /// Minimum seconds between auto-cast sweeps in UpdateAutoSkill, so with 1f the slots are polled
    /// at most once per second rather than every frame.
    /// </summary>
    private const float CheckDelay = 1f;
    public UISprite sptGoldIcon;

    // 暂停按钮
    private UIButton pauseButton;
    private UIButton btnManualArenaPause;

    // 金币数
    private UIWidget containerGold;
    private UILabelEx lblGold;

    private UILabelEx lblTime;
    
    //积分
    private UILabelEx lblScoreName;

    private UILabelEx lblScore;
    private UIGrowthValue scoreGrowth;

    // 剩余波次数
    private UILabelEx lblWave;

    // 警告界面
    private UIWidget containWarning;
    private GameObject warningBoss;
    private GameObject warningWave;
    private UILabelEx lblWarning;

    /// <summary>
    /// Seconds a wave or boss warning stays up: OnChangeBattleWave sets endWarningTime to Time.time
    /// plus this value, and OnUpdateWarning turns the warning off once that time passes.
    /// </summary>
    private const float WarningTime = 1.5f;
    private float endWarningTime;
    private TweenAlpha warningAlphaTween;
    private TweenAlpha timeAlphaTween;
    /// <summary>
    /// The time label's color as bound from the prefab; RefreshLimitTime turns the label red under
    /// 10 seconds, and ShowCtrl puts this color back at the start of each battle.
    /// </summary>
    private Color timeColor;

    // 技能列表
    private UIGrid skillGrid;
    public List<HeroControlGroup> skillView = new List<HeroControlGroup>(new HeroControlGroup[4]);       // 技能栏上固定出现的4个人，没有就显示为空按钮

    /// <summary>
    /// Only heroes created by OnCreatPlayerView enter this map, and OnDieRefresh removes them, so
    /// loops over its keys touch living attack-side heroes only.
    /// </summary>
    private Dictionary<int, HeroControlGroup> skillList = new Dictionary<int, HeroControlGroup>();      // sid - 技能数据 的字典对象

    // 技能冷却
    private int skillCD;        // 公共cd时间
    /// <summary>
    /// CastSkill records the caster here, and OnCastSkillView starts the shared countdown only when
    /// the request echo names this same sid; OnCutDownTime and EndSkillCD reset it to 0.
    /// </summary>
    private int castSid;        // 释放技能的人

    // 战斗中的boss信息
    private int bossSid;
    private GameObject bossLifebar;
    /// <summary>
    /// Added to subUIPanels in OnInitUIControlLogic along with the window's own panel.
    /// </summary>
    private UIPanel shadePanel;

    private UISprite bossIcon;
    private UIProgressBar bossBlood;
    private UIProgressBar bossBloodFade;
    private UIProgressBar bossBloodShade;
    private UILabelEx bossBloodValue;
    private UILabelEx bossLevel;
    private UILabelEx bossName;

    // 自动战斗
    public UISprite autoCombat;
    /// <summary>
    /// Holds the value the last PlayerAI.autoSelect was flipped to in ToggleAutoBattle; OnClose
    /// copies it to CombatMgr and CheckAutoStart compares against that saved value next battle.
    /// </summary>
    private bool isAutoBattle;

    //自动战斗按钮引导
    private bool inBattle;                  // 是否在战斗中
    private bool guideAutoBattle;           // 是否执行了引导
    private float waitTime;                 // 等待时间

    // 为新手引导使用的战斗第一次点击
    public GameObject firstClick;

    /// <summary>
    /// Full-screen fade; its onFinished list serves as a one-shot queue of battle-start actions
    /// filled by ResetWindowView and ResetShade, and OnPreClose clears it.
    /// </summary>
    private TweenAlpha shade;

    /// <summary>
    /// True while the gold icon's grow-and-shrink tween pair runs; set in OnBattleGetGold and
    /// cleared when ReBackScale's shrink finishes, so overlapping gold gains play one sound and one
    /// bounce.
    /// </summary>
    private bool isInGoldScale;

    // 替补
    private List<UISprite> attackReserveView = new List<UISprite>(new UISprite[3]);
    /// <summary>
    /// One object per reserve slot, kept index-aligned with attackReserveView, so
    /// OnRefreshReserveView can show or hide slot i together with its portrait.
    /// </summary>
    private List<GameObject> attackReserveGoList = new List<GameObject>();

    /// <summary>
    /// While ShowCurLeader finds no switchable hero, the first change of the leader toggle only
    /// clears this flag and later changes show the noOtherHeroCanSelect message; nothing shown sets
    /// it back to true.
    /// </summary>
    private bool is_FirstInCome = true;

    private UIToggle autoCastSkillToggle;
    /// <summary>
    /// Returns the toggle's state only in dungeon types that allow auto battle, so auto-cast in
    /// UpdateAutoSkill and SetEnergyPercent stays off elsewhere whatever the toggle shows.
    /// </summary>
    public bool IsAutoCastSkill()
    {
        if (IsCanAutoBattle())
        {
            return autoCastSkillToggle.value;
        }
        return false;
    }
    private TweenPosition autoCastSkillToggelTween;
    // 设置自动战斗
    private void CheckAutoStart()
    {
        // Runs as a one-shot when OpenFightWindow closes; it restores the previous battle's
        // auto-battle state, and because ToggleAutoBattle flips instead of setting, it is called
        // only when the current state differs from the saved one.
        if (!VersionMgr.Instance.openAutoBattle)
        {
            return;
        }
        if (IsCanAutoBattle())
        {
            // Example: saved lastAutoBattle true, isAutoBattle false at start, so one toggle turns
            // auto battle on; if both are false nothing is called.
            if (isAutoBattle != CombatMgr.Instance.lastAutoBattle)
            {
                ToggleAutoBattle();
            }
            // 额外使用上次的保存
            autoCastSkillToggle.value = CombatMgr.Instance.lastAutoSkill;
        }
    }

    // 通关条件列表
    private GameObject conditionGo;
    private UILabelEx lblConditionOne;
    private UILabelEx lblConditionTwo;
    private UILabelEx lblConditionThree;

    // 伤害排名
    private GameObject damageRank;
    private UILabelEx playerName;
    private UILabelEx percentDamage;
    private UILabelEx rankValue;
    private UILabelEx lblGuildDamage;
    private UILabelEx lblGuildBuff;
    private UIRankGroup[] rankGroup = new UIRankGroup[5];

    // 世界boss 超时
    private UIButton btnOverFight;
    private UILabelEx lblOverFightTip;
    private TweenPosition tweenPos;
    private UILabelEx lblGuildWarTime;

    private EndlessStarProxy endlessStarProxy;
    private EndlessHpProxy endlessHpProxy;
    private ManualArenaPorxy manualArenaPorxy;
    private SelectLeaderProxy selectLeaderProxy;

    //战斗聊天系统
    private UIButton btnChat;
    private UILabelEx lblChatNum;
    private float lastCheckTime;
    
    private TweenPosition selectLeaderTween;    //可切换主角位置
    public UIToggle selectLeadertoggle;     //切换主角按钮
    private UISprite sptBg;           //可切换角色背景
    private UIToggle tgeQuick;  //快速通关

    private UIButton btnWeRecStart;
    private UIButton btnWeRecEnd;

    private UILabelEx lblSearchValue;        //搜寻节点所有血量
    private UIProgressBarEx pgsSearchValue;

    // 自动释放绝招
    private void UpdateAutoSkill()
    {
        // Hooked to WindowManager.onUpdate in OnOpen, so it runs every frame; each early return
        // below skips the sweep for that frame without touching lastCheckTime.
        if (!instance.IsAutoCastSkill())
        {
            return;
        }
        // World boss battles never auto-cast here; the group's own CastSkill also refuses that
        // dungeon type.
        if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.DT_WORLD_BOSS)
        {
            return;
        }
        // 只在战斗进行中才使用
        if (!DungeonMgr.Instance.CurDungeon.IsStart())
        {
            return;
        }
        // An empty defender list means no enemy is present, so casting would have no target.
        if (ObjectControlMgr.Instance.defendObjList.Count == 0)
        {
            return;
        }
        // Example: last sweep at 10.2 s, now 10.9 s, difference 0.7 < 1, skip; at 11.3 s the
        // difference is 1.1, so the sweep runs and the timestamp moves to 11.3.
        if (Time.time - lastCheckTime < CheckDelay)
        {
            return;
        }
        // Updated before the sweep, so a sweep that casts nothing still waits a full CheckDelay
        // before the next try.
        lastCheckTime = Time.time;
        // Each slot tries in order, but the first success makes CastSkill set skillCD, and later
        // slots in the same sweep are then refused by CastSkill's cooldown check.
        for (int i = 0; i != skillView.Count; i++)
        {
            skillView[i].TryCastSkill();
        }
    }

    #region ---->2【关于OnInitUIControlLogic】

    /// <summary>
    /// Called before the window opens for a battle; it registers every battle-event handler and
    /// then resets the view for the current dungeon type, so the dungeon must already be set in
    /// DungeonMgr.
    /// </summary>
    public void InitCombatWindow()
    {
        // Fires RefreshWorldBossRank when a damage list arrives; OnPreClose detaches it again.
        Singleton<WorldBossMgr>.Instance.OnGetWorldBossDamageList += RefreshWorldBossRank;
        Send.RegisterMsg(SendType.CreatObj, OnCreatPlayerView);
        Send.RegisterMsg(SendType.ChangeActiveSkill, OnChangeActiveSkill);
        Send.RegisterMsg(SendType.ChangeToLeader, OnChangeToLeader);
        Send.RegisterMsg(SendType.CancelLeader, OnCancelLeader);
        Send.RegisterMsg(SendType.RefreshReserveView, OnRefreshReserveView);
        Send.RegisterMsg(SendType.AutoBattle, OnAutoBattle);
        Send.RegisterMsg(SendType.BattleStateChange, OnBattleStateChange);
        Send.RegisterMsg(SendType.ShowAutoBattle, OnShowAutoBattle);
        Send.RegisterMsg(SendType.CreatViewMob, OnCreatMobView);
        Send.RegisterMsg(SendType.ChangeCurHpValue, OnHPChangeView);
        Send.RegisterMsg(SendType.EnergyChange, OnEnergyChangeView);
        // This request echo is what starts the shared skill countdown, through OnCastSkillView
        // matching castSid.
        Req.RegisterMsg(ReqType.CastSkill, OnCastSkillView);
        Send.RegisterMsg(SendType.DieRefresh, OnDieRefresh);

        Send.RegisterMsg(SendType.Cncounter_BossBattle, OnCncounterBoss);
        Send.RegisterMsg(SendType.ShowFightEnd, OnEndFight);
        Send.RegisterMsg(SendType.CancelSkilView, OnCancelSkilView);
        Send.RegisterMsg(SendType.OnBattleGetGold, OnBattleGetGold);
        Send.RegisterMsg(SendType.OnBattleScoreChange, OnBattleScoreChange);

        Send.RegisterMsg(SendType.ChangeBeControlled, OnActorControlled);
        Send.RegisterMsg(SendType.BeSilence, OnActorSlience);

        Send.RegisterMsg(SendType.OnChangeBattleTime, OnChangeBattleTime);
        Send.RegisterMsg(SendType.OnChangeGuildWarTime, OnChangeGuildWarTime);
        Send.RegisterMsg(SendType.OnChangeBattleWave, OnChangeBattleWave);
        Send.RegisterMsg(SendType.OnChangeBattleCondition, OnChangeBattleCondition);
        Send.RegisterMsg(SendType.OnChangeWorldBossOverLimit, OnChangeWorldBossOverLimit);
        Send.RegisterMsg(SendType.OnBeginCastSkill, OnBeginCastSkill);
        Send.RegisterMsg(SendType.OnChangeDamage, OnChangeDamage);
        Send.RegisterMsg(SendType.OnShowGuildBuff, OnShowGuildBuff);

        Send.RegisterMsg(SendType.OnShowExtraSkillEffect, OnShowExtraSkillEffect);
        Send.RegisterMsg(SendType.OnChangeRemainHp, OnChangeRemainHp);

        // The last argument is passed as false for both handlers; OnChatNotify ignores the packet
        // itself and only recomputes the unread badge.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ServerPipeType.Battle,
            (int)CmdType.BattleChatAck, OnChatNotify, false);

        // 因为世界聊天 会在战斗界面加断线重连
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)ServerPipeType.WorldChat,
            (int)CmdType.AckMsgNotify, OnChatNotify, false);

        // 监听 窗口的打开和关闭
        WinMsg.RegisterMsg(WinMsgType.WindowOpened, OnWindowOpen);

        // RecordStateChange flips the record start and end buttons through OnUpdateRecordState.
        WinMsg.RegisterMsg(WinMsgType.RecordStateChange, OnUpdateRecordState);
        WinMsg.RegisterMsg(WinMsgType.WindowClosed, OnWindowClose);
        //--------------------------------数据类
        inBattle = false;
        isAutoBattle = false;
        guideAutoBattle = false;
        waitTime = 0;

        // Must run after the handlers are registered, because it queues start actions that later
        // trigger the events they listen for.
        ResetWindowView();
    }

    /// <summary>
    /// Binds every control once from the prefab by child path, sets up the hero slot groups, rank
    /// rows and proxies, and wires the buttons; later code assumes these fields are non-null except
    /// the leader-switch ones, which are bound only when openChangeLeader is on.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        #region ----->8 【逻辑代码】

        //-----------------获取技能界面上的子物件
        for (int i = 0; i != skillView.Count; i++)
        {
            // The slots bind in reverse: index 0 takes Btn_Skill_4 and index 3 takes Btn_Skill_1,
            // so the first-created hero, the leader at index 0, sits on Btn_Skill_4.
            string skillName = string.Format("Grid_Skill/Btn_Skill_{0}", 4 - i);
            skillView[i] = new HeroControlGroup();

            skillView[i].InitGroup(uiPrefab.GetChildControl<Transform>(skillName).gameObject);
        }

        skillGrid = uiPrefab.GetChildControl<UIGrid>("Grid_Skill");

        autoCombat = uiPrefab.GetChildControl<UISprite>("Btn_Autofight");
        firstClick = uiPrefab.GetChildControl<Transform>("Spt_FirstClick").gameObject;

        // The auto-battle control is a sprite, so a UIEventTrigger is added to receive clicks.
        EventDelegate.Add(NGUITools.AddMissingComponent<UIEventTrigger>(autoCombat).onClick, OnAutoCombat);

        //暂停游戏
        pauseButton = uiPrefab.GetChildControl<UIButton>("Btn_Pause");
        // Speed is set back to 1 before pausing, so the pause screen runs at normal speed; when
        // PauseWindow closes, OnWindowClose runs OnChangeQuickHandle to apply the speed-up choice
        // again.
        EventDelegate.Add(pauseButton.onClick, () =>
        {
            PauseControl.ChangeGameSpeed(1);
            PauseControl.PauseGame(); // 暂停
        });

        btnManualArenaPause = uiPrefab.GetChildControl<UIButton>("Lbl_VS/Btn_Pause");
        // The manual arena pause button calls PauseGame directly, without resetting the game speed
        // first.
        EventDelegate.Add(btnManualArenaPause.onClick, PauseControl.PauseGame);
        lblGold = uiPrefab.GetChildControl<UILabelEx>("Money/Lbl_Money");
        sptGoldIcon = uiPrefab.GetChildControl<UISprite>("Money/Icon");
        containerGold = uiPrefab.GetChildControl<UIWidget>("Money");
        bossLifebar = uiPrefab.GetChildControl<Transform>("Container_Boss").gameObject;

        shadePanel = uiPrefab.GetChildControl<UIPanel>("Container_Boss/Container_Shade");
        bossIcon = uiPrefab.GetChildControl<UISprite>("Container_Boss/Container_Shade/Spt_BossIcon");
        bossBlood = uiPrefab.GetChildControl<UIProgressBar>("Container_Boss/UIPrg_BossBlood");
        bossBloodFade = uiPrefab.GetChildControl<UIProgressBar>("Container_Boss/UIPrg_BossBlood/FadeGround");
        bossBloodShade = uiPrefab.GetChildControl<UIProgressBar>("Container_Boss/Container_Shade/Spt_Shade");
        bossBloodValue = uiPrefab.GetChildControl<UILabelEx>("Container_Boss/Container_Shade/Lbl_BloodValue");
        bossLevel = uiPrefab.GetChildControl<UILabelEx>("Container_Boss/Lbl_LV");
        bossName = uiPrefab.GetChildControl<UILabelEx>("Container_Boss/Lbl_BossName");



        lblTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
        // Captured once here so ShowCtrl can restore it after RefreshLimitTime has turned the
        // label red.
        timeColor = lblTime.color;

        lblScore = uiPrefab.GetChildControl<UILabelEx>("Lbl_Score");
        lblScoreName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Score/Lbl_Title");
        scoreGrowth = uiPrefab.GetChildControl<UIGrowthValue>("Lbl_Score");
        // Sets how the growth label formats the animated score that OnBattleScoreChange feeds
        // through SetTarget.
        scoreGrowth.type = LabelType.TrailScore;

        lblWave = uiPrefab.GetChildControl<UILabelEx>("Lbl_Wave");


        containWarning = uiPrefab.GetChildControl<UIWidget>("Container_Warning");
        warningBoss = uiPrefab.GetChildControl<Transform>("Container_Warning/BossAppear").gameObject;
        warningWave = uiPrefab.GetChildControl<Transform>("Container_Warning/CurWave").gameObject;
        lblWarning = uiPrefab.GetChildControl<UILabelEx>("Container_Warning/CurWave/Lbl_CurWave");
        // Fades the warning container in; OnChangeBattleWave restarts it and OnUpdateWarning
        // disables it after WarningTime.
        warningAlphaTween = uiPrefab.GetChildControl<TweenAlpha>("Container_Warning");
        timeAlphaTween = uiPrefab.GetChildControl<TweenAlpha>("Lbl_Time");

        shade = uiPrefab.GetChildControl<TweenAlpha>("Spt_Shade");




        lblConditionOne = uiPrefab.GetChildControl<UILabelEx>("Condition/Lbl_Condition1");
        lblConditionTwo = uiPrefab.GetChildControl<UILabelEx>("Condition/Lbl_Condition2");
        lblConditionThree = uiPrefab.GetChildControl<UILabelEx>("Condition/Lbl_Condition3");
        conditionGo = uiPrefab.GetChildControl<Transform>("Condition").gameObject;


        // 伤害排行
        damageRank = uiPrefab.GetChildControl<Transform>("Container_Rank").gameObject;
        // Rows are created only if empty, then bound to Container_Rank1 through Container_Rank5 by
        // index plus one.
        for (int i = 0; i < rankGroup.Length; i++)
        {
            if (rankGroup[i] == null)
            {
                rankGroup[i] = new UIRankGroup();
            }
            string parentName = string.Format("Container_Rank/Container_Rank/UIGrid/Container_Rank{0}", i + 1);
            rankGroup[i].InitGroup(uiPrefab.GetChildControl<Transform>(parentName).gameObject);
        }

        // 玩家自己的排名
        playerName = uiPrefab.GetChildControl<UILabelEx>("Container_Rank/Container_Rank/UIGrid/Container_RankPlayer/Lbl_Name");
        percentDamage = uiPrefab.GetChildControl<UILabelEx>("Container_Rank/Container_Rank/UIGrid/Container_RankPlayer/Lbl_Atk");
        rankValue = uiPrefab.GetChildControl<UILabelEx>("Container_Rank/Container_Rank/UIGrid/Container_RankPlayer/Lbl_Rank");



        lblGuildDamage = uiPrefab.GetChildControl<UILabelEx>("Lbl_Damage");
        lblGuildBuff = uiPrefab.GetChildControl<UILabelEx>("Lbl_GuildTip");

        btnOverFight = uiPrefab.GetChildControl<UIButton>("Btn_OverFight");
        lblOverFightTip = uiPrefab.GetChildControl<UILabelEx>("Btn_OverFight/Lbl_OverFightTip");
        tweenPos = uiPrefab.GetChildControl<TweenPosition>("Container_Rank/Container_Rank/UIGrid");

        // 聊天系统
        lblChatNum = uiPrefab.GetChildControl<UILabelEx>("Btn_Chat/Lbl_Tag");
        btnChat = uiPrefab.GetChildControl<UIButton>("Btn_Chat");

        // 视频录制
        btnWeRecStart = uiPrefab.GetChildControl<UIButton>("Btn_Record");
        btnWeRecEnd = uiPrefab.GetChildControl<UIButton>("Btn_RecordEnd");

        // The proxies wrap their own prefab subtrees and are shown or hidden per dungeon type in
        // ShowCtrl.
        endlessStarProxy = new EndlessStarProxy(uiPrefab.GetChildControl<Transform>("UIPrg_StarEvaluation").gameObject);
        endlessHpProxy = new EndlessHpProxy(uiPrefab.GetChildControl<Transform>("Prefab_GuardLifeBar").gameObject);

        manualArenaPorxy = new ManualArenaPorxy(uiPrefab.GetChildControl<Transform>("Lbl_VS").gameObject);
        selectLeaderProxy = new SelectLeaderProxy(uiPrefab.GetChildControl<Transform>("Container_Select").gameObject);
        // The leader-switch tween, toggle and background are bound only under this version flag;
        // ShowCurLeader returns at once when the flag is off, so they are not used otherwise.
        if (VersionMgr.Instance.openChangeLeader)
        {
            selectLeaderTween = uiPrefab.GetChildControl<TweenPosition>("Container_Select/Select");
            selectLeadertoggle = selectLeaderProxy.GetGo().GetChildControl<UIToggle>("Btn_Tab");
            // Background sprite whose width ShowCurLeader shrinks when fewer switchable heroes
            // exist.
            sptBg = uiPrefab.GetChildControl<UISprite>("Container_Select/Select/Spt_Bg");
            //默认打开主角信息
            selectLeadertoggle.value = true;
        }
        tgeQuick = uiPrefab.GetChildControl<UIToggle>("Tge_Quick");


        // Cleared first so the list ends with exactly one entry per reserve slot, in the same
        // order as attackReserveView.
        attackReserveGoList.Clear();
        for (int i = 0; i != attackReserveView.Count; i++)
        {
            int idx = i + 1;
            string lbl = string.Format("Grid_LineUp/LineUp_{0}/Spt_Portrait", idx);
            attackReserveView[i] = uiPrefab.GetChildControl<UISprite>(lbl);
            attackReserveGoList.Add(uiPrefab.GetChildControl<Transform>("Grid_LineUp/LineUp_" + idx).gameObject);
        }
        EventDelegate.Set(btnOverFight.onClick, OnOverFightClick);

        // Starts hidden and off; ToggleAutoBattle shows its slide-in container when auto battle is
        // allowed, and the tween's finish handler below shows the toggle.
        autoCastSkillToggle = uiPrefab.GetChildControl<UIToggle>("Container_AutoSkill/Skill/Tge_Choice");
        NGUITools.SetActive(autoCastSkillToggle.gameObject, false);
        autoCastSkillToggle.value = false;
        autoCastSkillToggelTween = uiPrefab.GetChildControl<TweenPosition>("Container_AutoSkill/Skill");
        // When the slide tween finishes, the toggle follows its container's active state, but only
        // in dungeon types where IsCanAutoBattle is true.
        EventDelegate.Set(autoCastSkillToggelTween.onFinished, () =>
        {
            if (IsCanAutoBattle())
            {
                NGUITools.SetActive(autoCastSkillToggle.gameObject, NGUITools.GetActive(autoCastSkillToggelTween.gameObject));
            }
        });

        pgsSearchValue = uiPrefab.GetChildControl<UIProgressBarEx>("UIPrg_Power");
        lblSearchValue = uiPrefab.GetChildControl<UILabelEx>("UIPrg_Power/Lbl_Content");

        // The sub-panels registered here are handled with the window's own panel through
        // subUIPanels.
        subUIPanels.Add(uiPrefab.GetChildControl<UIPanel>("Container_AutoSkill"));
        subUIPanels.Add(uiPrefab.GetChildControl<UIPanel>("Container_Select"));
        subUIPanels.Add(uiPrefab.GetChildControl<UIPanel>("Container_Select/Btn_Tab"));
        subUIPanels.Add(uiPanel);
        subUIPanels.Add(shadePanel);

        lblGuildWarTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_GuildWarTime");

        // The chat button opens the chat window; OnWindowOpen hides the unread badge when that
        // window appears.
        EventDelegate.Set(btnChat.onClick, DefaultOpen.OpenChatWindow);

        EventDelegate.Set(btnWeRecStart.onClick, OnWeRecStartClick);
        EventDelegate.Set(btnWeRecEnd.onClick, OnWeRecEndClick);

        #endregion
    }



    #endregion

    #region ---->3【关于OnOpen】
    /// <summary>
    /// Hides or shows widgets for the current dungeon, hooks the per-frame updates and applies the
    /// saved speed-up choice.
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();

        // Clears any shared cooldown left over, so every slot starts castable.
        EndSkillCD();

        // The three per-frame hooks added here are removed in OnPreClose.
        EventDelegate.Add(WindowManager.Instance.onUpdate, UpdateBossLifeBar);

        EventDelegate.Add(WindowManager.Instance.onUpdate, GuideAutoBattle);
        EventDelegate.Add(WindowManager.Instance.onUpdate, UpdateAutoSkill);
        ShowCtrl();
        if (VersionMgr.Instance.openbattlechat)
        {
            // The handler does not read its packet, so passing null computes the unread badge once
            // as the window opens.
            OnChatNotify(null);
        }
        // The saved speed-up choice is applied only while the player's VIP level still grants it;
        // otherwise the saved flag is cleared so it does not carry over.
        if (LocalSave.GetBool("BattleAcceleration"))
        {
            int vipLevel = PlayerInforMgr.Instance.playerInfo.vipLevel.VIPLevel;
            if (RefVIP.GetRefVIPInfo(vipLevel).AddBattleAcceleration)
            {
                // While the dialogue guide is open, speed stays as is; OnWindowClose applies the
                // choice again when that window closes.
                if (!DialogueGuideWindow.instance.hasOpen)
                {
                    PauseControl.ChangeGameSpeed(GeneralDefine.Instance.CombatSpeed);
                }
            }
            else
            {
                LocalSave.SetBool("BattleAcceleration", false);
            }
        }
        else
        {
            PauseControl.ChangeGameSpeed(1);
        }

        // The change handler is attached before the saved value is applied, so a change of the
        // toggle here goes through OnChangeQuickHandle's VIP check; OnPreClose removes the
        // handler.
        EventDelegate.Add(tgeQuick.onChange, OnChangeQuickHandle);
        tgeQuick.value = LocalSave.GetBool("BattleAcceleration");
    }

  
    /// <summary>
    /// Hides every optional widget first and then enables only those the dungeon type and battle
    /// type need, so widgets shown in an earlier battle do not linger.
    /// </summary>
    private void ShowCtrl()
    {
        btnChat.gameObject.SetActive(false);
        // The pause button is hidden while the guide still holds reserved cards.
        pauseButton.gameObject.SetActive(GameGuideMgr.Instance.ReserveCard.Count <= 0);

        // 关于时间条
        lblTime.gameObject.SetActive(false);
        // Undoes the red color and blinking that RefreshLimitTime may have applied in a previous
        // battle.
        lblTime.color = timeColor;
        lblTime.alpha = 1;
        timeAlphaTween.enabled = false;

        lblWave.gameObject.SetActive(false);
        containerGold.gameObject.SetActive(false);
        containWarning.gameObject.SetActive(false);
        conditionGo.SetActive(false);
        damageRank.SetActive(false);
        lblScore.gameObject.SetActive(false);
        btnOverFight.gameObject.SetActive(false);
        lblOverFightTip.enabled = false;
        firstClick.gameObject.SetActive(false);
        endlessStarProxy.Show(false);
        endlessHpProxy.Show(false);
        manualArenaPorxy.Show(false);
        selectLeaderProxy.Show(VersionMgr.Instance.openChangeLeader);

        autoCastSkillToggle.value = false;
        lblGuildDamage.gameObject.SetActive(false);
        lblGuildBuff.gameObject.SetActive(false);
        lblGuildWarTime.gameObject.SetActive(false);
        pgsSearchValue.gameObject.SetActive(false);
        tgeQuick.gameObject.SetActive(VersionMgr.Instance.addBattleAcceleration);
                
        NGUITools.SetActive(autoCastSkillToggelTween.gameObject, false);
        // Shows the starting limit time; for limits under 10 seconds this also turns on red
        // blinking at once.
        RefreshLimitTime(DungeonMgr.Instance.CurDungeon.limitTime);

        switch (DungeonMgr.Instance.CurDungeon.dungeonType)
        {
            case DungeonType.Normal:
                // In normal dungeons the timer appears only for guild battles, while gold is
                // always shown.
                lblTime.gameObject.SetActive(DungeonMgr.Instance.CurDungeon.battleType == BattleType.GuildBattle);

                // 显示货币
                containerGold.gameObject.SetActive(true);
                btnChat.gameObject.SetActive(VersionMgr.Instance.openbattlechat);
                break;
            // Trial dungeons reset the score display to 0 and pick the score title: damage for
            // gold trials, score for the rest.
            case DungeonType.TrailDungeon:
                lblTime.gameObject.SetActive(true);

                // 关于积分积累方式
                lblScore.gameObject.SetActive(true);
                scoreGrowth.currentValue = 0;
                scoreGrowth.targetValue = 0;
                lblScore.text = "0";
                if (DungeonMgr.Instance.CurDungeon.battleType == BattleType.TrialGold)
                {
                    // 显示货币
                    containerGold.gameObject.SetActive(true);
                    lblScoreName.text = GameMessage.GetLang("TrailDamage");
                }
                else
                {
                    lblScoreName.text = GameMessage.GetLang("TrailScore");
                }
                break;
            // Endless tower shows the timer and condition list; the wave counter is only for
            // TrialHp, and the battle type picks the star or life-bar proxy.
            case DungeonType.EndlessTower:

                endlessStarProxy.InitEndlessCondition();
                endlessHpProxy.InitEndlessCondition();
                lblTime.gameObject.SetActive(true);
                lblWave.gameObject.SetActive(DungeonMgr.Instance.CurDungeon.battleType == BattleType.TrialHp);
                conditionGo.SetActive(true);
                switch (DungeonMgr.Instance.CurDungeon.battleType)
                {
                    case BattleType.TrialEnergy:
                    case BattleType.TrialHp:
                    case BattleType.TrialNumber:
                        endlessStarProxy.Show(true);
                        break;
                    case BattleType.LifeBar:
                        lblTime.gameObject.SetActive(false);
                        endlessHpProxy.Show(true);
                        break;
                    // Hard-challenge search runs on an EndlessDungeon entrance and has no timer;
                    // the type check runs before the cast so other dungeon classes are skipped.
                    case BattleType.SEARCH:
                        if (typeof (EndlessDungeon).IsAssignableFrom(DungeonMgr.Instance.CurDungeon.GetType())
                            && ((EndlessDungeon) DungeonMgr.Instance.CurDungeon).entrance == TowerEntranceType.TE_HardChallenge)
                        {
                            lblTime.gameObject.SetActive(false);
                        }
                        break;
                }
                break;

            case DungeonType.Boss:
                selectLeaderProxy.Show(false);
                RefreshBossRank();
                break;

            // The over-fight button is shown but disabled, with a countdown tip, until
            // OnChangeWorldBossOverLimit reports zero seconds; the damage list is requested from
            // the server here.
            case DungeonType.DT_WORLD_BOSS:
                damageRank.SetActive(true);
                RefreshWorldBossRank();
                btnOverFight.gameObject.SetActive(true);
                selectLeaderProxy.Show(false);
                btnOverFight.enabled = false;
                lblOverFightTip.enabled = true;
                lblOverFightTip.text = PluginSingleton<GeneralDefine>.Instance.WorldBossOverLimit + GameMessage.GetLang("SceondsToLeaveFight");
                Singleton<WorldBossMgr>.Instance.Send_WorldBossDamageList();
                break;

            case DungeonType.Teach:
                firstClick.gameObject.SetActive(true);
                pauseButton.gameObject.SetActive(false);
                tgeQuick.gameObject.SetActive(false);
                break;

            case DungeonType.MANUAL_ARENA:
                manualArenaPorxy.Show(true);
                pauseButton.gameObject.SetActive(false);
                break;

            case DungeonType.GuardDungeon:
                lblTime.gameObject.SetActive(true);
                RefreshLimitTime(DungeonMgr.Instance.CurDungeon.limitTime);
                break;

            case DungeonType.GuildDungeon:
                pauseButton.gameObject.SetActive(false);
                lblTime.gameObject.SetActive(true);
                lblGuildDamage.text = "0";
                lblGuildDamage.gameObject.SetActive(true);
                break;
            case DungeonType.ActivityBossDungeon:
                lblTime.gameObject.SetActive(true);
                lblTime.text = string.Empty;
                break;
            // Guild war PvE shows its own war clock next to the battle timer and uses the same
            // delayed over-fight button as world boss.
            case DungeonType.GuildWarPveDungeon:
                pauseButton.gameObject.SetActive(false);
                lblTime.gameObject.SetActive(true);
                lblGuildWarTime.gameObject.SetActive(true);
                btnOverFight.gameObject.SetActive(true);
                btnOverFight.enabled = false;
                lblOverFightTip.enabled = true;
                lblOverFightTip.text = PluginSingleton<GeneralDefine>.Instance.WorldBossOverLimit + GameMessage.GetLang("SceondsToLeaveFight");
                // The war time left is floored at 15 seconds and the battle limit cannot exceed
                // it; example: 8 s left gives 15, so a 180 s limit becomes 15; with 100 s left a
                // 60 s limit stays 60.
                int time = Mathf.Max(PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.GetRemainTime(), 15);
                ((GuildBattlePveDungeon)DungeonMgr.Instance.CurDungeon).totalWarTimeLimit = time;
                DungeonMgr.Instance.CurDungeon.limitTime = DungeonMgr.Instance.CurDungeon.limitTime > time ? time : DungeonMgr.Instance.CurDungeon.limitTime;
                lblGuildWarTime.text = GameMessage.GetLang("GuildWarEndTime") + TimeUtil.SecondsToTime_Twe(time);
                break;
            case DungeonType.WorldCompetion:
            case DungeonType.PartsCompetition:
                pauseButton.gameObject.SetActive(false);
                lblTime.gameObject.SetActive(true);
                lblScore.gameObject.SetActive(true);
                scoreGrowth.currentValue = 0;
                scoreGrowth.targetValue = 0;
                lblScore.text = "0";
                lblScoreName.text = GameMessage.GetLang("TrailScore");
                break;
            case DungeonType.Search:
                pgsSearchValue.gameObject.SetActive(true);
                break;
        }
        // The record buttons start in the not-recording state, unless recording is unsupported or
        // the dungeon is a tutorial.
        RefreshButtonState(true);
    }

    #endregion

    #region ---->【关于OnPreClose】

    /// <summary>
    /// Detaches every handler added by InitCombatWindow and OnOpen, and puts game speed back to
    /// normal.
    /// </summary>
    protected override void OnPreClose()
    {
        base.OnPreClose();

        Singleton<WorldBossMgr>.Instance.OnGetWorldBossDamageList -= RefreshWorldBossRank;
        // Clears start actions still queued on the fade, so they cannot fire when the next battle
        // plays the fade again.
        shade.onFinished.Clear();

        EventDelegate.Remove(WindowManager.Instance.onUpdate, UpdateBossLifeBar);
        EventDelegate.Remove(WindowManager.Instance.onUpdate, GuideAutoBattle);
        // Removes the warning timer too, in case a warning was still showing at close.
        EventDelegate.Remove(WindowManager.Instance.onUpdate, OnUpdateWarning);

        // 自动释放绝招
        EventDelegate.Remove(WindowManager.Instance.onUpdate, UpdateAutoSkill);

        Send.UnregisterMsg(SendType.CreatObj, OnCreatPlayerView);
        Send.UnregisterMsg(SendType.ChangeActiveSkill, OnChangeActiveSkill);
        Send.UnregisterMsg(SendType.ChangeToLeader, OnChangeToLeader);
        Send.UnregisterMsg(SendType.CancelLeader, OnCancelLeader);
        Send.UnregisterMsg(SendType.AutoBattle, OnAutoBattle);
        Send.UnregisterMsg(SendType.BattleStateChange, OnBattleStateChange);
        Send.UnregisterMsg(SendType.ShowAutoBattle, OnShowAutoBattle);

        Send.UnregisterMsg(SendType.RefreshReserveView, OnRefreshReserveView);
        Send.UnregisterMsg(SendType.CreatViewMob, OnCreatMobView);
        Send.UnregisterMsg(SendType.ChangeCurHpValue, OnHPChangeView);
        Send.UnregisterMsg(SendType.EnergyChange, OnEnergyChangeView);

        Req.UnregisterMsg(ReqType.CastSkill, OnCastSkillView);
        Send.UnregisterMsg(SendType.DieRefresh, OnDieRefresh);
        Send.UnregisterMsg(SendType.Cncounter_BossBattle, OnCncounterBoss);
        Send.UnregisterMsg(SendType.ShowFightEnd, OnEndFight);
        Send.UnregisterMsg(SendType.CancelSkilView, OnCancelSkilView);

        Send.UnregisterMsg(SendType.OnBattleGetGold, OnBattleGetGold);
        Send.UnregisterMsg(SendType.OnBattleScoreChange, OnBattleScoreChange);

        Send.UnregisterMsg(SendType.ChangeBeControlled, OnActorControlled);
        Send.UnregisterMsg(SendType.BeSilence, OnActorSlience);

        Send.UnregisterMsg(SendType.OnChangeBattleTime, OnChangeBattleTime);
        Send.UnregisterMsg(SendType.OnChangeGuildWarTime, OnChangeGuildWarTime);
        Send.UnregisterMsg(SendType.OnChangeBattleWave, OnChangeBattleWave);
        Send.UnregisterMsg(SendType.OnChangeBattleCondition, OnChangeBattleCondition);
        Send.UnregisterMsg(SendType.OnChangeWorldBossOverLimit, OnChangeWorldBossOverLimit);

        Send.UnregisterMsg(SendType.OnBeginCastSkill, OnBeginCastSkill);

        Send.UnregisterMsg(SendType.OnChangeDamage, OnChangeDamage);
        Send.UnregisterMsg(SendType.OnShowGuildBuff, OnShowGuildBuff);
        Send.UnregisterMsg(SendType.OnShowExtraSkillEffect, OnShowExtraSkillEffect);
        Send.UnregisterMsg(SendType.OnChangeRemainHp, OnChangeRemainHp);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ServerPipeType.Battle,
            (int)CmdType.BattleChatAck, OnChatNotify);

        // 因为世界聊天 会在战斗界面加断线重连
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)ServerPipeType.WorldChat,
            (int)CmdType.AckMsgNotify, OnChatNotify);

        WinMsg.UnregisterMsg(WinMsgType.WindowOpened, OnWindowOpen);
        WinMsg.UnregisterMsg(WinMsgType.RecordStateChange, OnUpdateRecordState);
        WinMsg.UnregisterMsg(WinMsgType.WindowClosed, OnWindowClose);
        PauseControl.ChangeGameSpeed(1f);
        EventDelegate.Remove(tgeQuick.onChange, OnChangeQuickHandle);
    }
    #endregion

    #region ---->【关于OnClose】

    /// <summary>
    /// Saves the auto-battle and auto-skill choices only for dungeon types that allow auto battle,
    /// so CheckAutoStart can restore them next battle.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        if (IsCanAutoBattle())
        {
            CombatMgr.Instance.lastAutoBattle = isAutoBattle;
            CombatMgr.Instance.lastAutoSkill = autoCastSkillToggle.value;
        }
        // Ends the shared cooldown so the slot fills are reset when the window closes.
        EndSkillCD();
    }

    #endregion

    #region 7 暂时用不到

    public override void OnReturn()
    {
    }

    #endregion

    private void OnWindowClose(params object[] _objs)
    {
        // Exact type checks: only a closing PauseWindow or DialogueGuideWindow reapplies the
        // speed-up choice, since both leave the game at normal speed.
        if (_objs[0].GetType() == typeof(PauseWindow) || _objs[0].GetType() == typeof(DialogueGuideWindow))
        {
            OnChangeQuickHandle();
        }
    }

    /// <summary>
    /// Applies the speed-up toggle: below the VIP limit it forces the toggle off, and shows a
    /// message only when the player is turning it on fresh; otherwise it saves the choice and sets
    /// the game speed.
    /// </summary>
    private void OnChangeQuickHandle()
    {
        int limitLevel = RefVIP.GetAddBattleAcceleration();
        // Example: VIP 2 with limit 4; toggle on and saved flag false gives the LowVipLevel
        // message; toggle on with saved flag true clears the saved flag; either way the toggle
        // ends off.
        if (PlayerInforMgr.Instance.playerInfo.vipLevel.VIPLevel < limitLevel)
        {
           // 开启的条件不达标
           if (tgeQuick.value && !LocalSave.GetBool("BattleAcceleration"))
            {
                GameMessage.ShowMessage("LowVipLevel", limitLevel);
            }
           else
            {
                LocalSave.SetBool("BattleAcceleration", false);
            }
           tgeQuick.value = false;
            return;
        }
        if (tgeQuick.value)
        {
            LocalSave.SetBool("BattleAcceleration", true);
            PauseControl.ChangeGameSpeed(PluginSingleton<GeneralDefine>.Instance.CombatSpeed);
        }
        else
        {
            LocalSave.SetBool("BattleAcceleration", false);
            PauseControl.ChangeGameSpeed(1);
        }
    }

    // 每次进入战斗时重设界面
    private void ResetWindowView()
    {
        // Every slot is emptied and hidden; OnCreatPlayerView fills and shows them again as heroes
        // are created.
        for (int i = 0; i != skillView.Count; i++)
        {
            skillView[i].SetGroupValue(null, null);
            skillView[i].parent.SetActive(false);
        }

        // Old sids are dropped so events from the last battle cannot reach reused slots.
        skillList.Clear();

        autoCombat.gameObject.BeginTween(true);
        autoCombat.gameObject.ResetTween(false);
        autoCombat.gameObject.SetActive(true);
        //重置自动释放绝招开关动画
        autoCastSkillToggelTween.PlayForward();
        // Plays and rewinds the auto-skill slide, then disables it so it sits at its start
        // position until ToggleAutoBattle plays it.
        autoCastSkillToggelTween.ResetToBeginning();
        autoCastSkillToggelTween.enabled = false;

        RefIcon.SetSprite(autoCombat, PluginSingleton<GeneralDefine>.Instance.AutoBattleOpenIcon);
        foreach (GameObject go in attackReserveGoList)
        {
            go.SetActive(false);
        }

        // Queued before the dungeon-specific actions below, so COMBAT_BEGIN goes out first when
        // the fade finishes.
        EventDelegate.Add(shade.onFinished, () =>
        {
            WinMsg.SendMsg(WinMsgType.COMBAT_BEGIN, CombatMgr.Instance.currentLevelID);

        }, true);

        // Each dungeon type queues its own start sequence, mostly opening OpenFightWindow when the
        // fade ends and acting when that window closes.
        switch (DungeonMgr.Instance.CurDungeon.dungeonType)
        {
            case DungeonType.Normal:
                // Normal battles open the fight window after the fade and restore auto battle when
                // it closes.
                EventDelegate.Add(shade.onFinished, OpenFightWindow.Open, true);
                EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, CheckAutoStart, true);
                break;

            case DungeonType.Boss:
                // Boss dungeons wait for ShowBossDungeon before opening the fight window;
                // BossDungeonBegin then unregisters itself.
                Send.RegisterMsg(SendType.ShowBossDungeon, BossDungeonBegin);
                autoCombat.gameObject.SetActive(false);
                break;

            case DungeonType.DT_WORLD_BOSS:
                Send.RegisterMsg(SendType.ShowBossDungeon, BossDungeonBegin);
                autoCombat.gameObject.SetActive(false);

                // World boss starts the boss fight directly when the fade ends, without the fight
                // window.
                EventDelegate.Add(shade.onFinished, () =>
                {
                    (DungeonMgr.Instance.CurDungeon as WorldBossDungeon).BossDungeonStart();
                }, true);

                break;

            case DungeonType.TrailDungeon:

                EventDelegate.Add(shade.onFinished, () =>
                {
                    OpenFightWindow.Open();
                    (DungeonMgr.Instance.CurDungeon as TrailExpDungeon).WaitStart();
                }, true);
                EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, CheckAutoStart, true);
                break;

            case DungeonType.EndlessTower:
                EventDelegate.Add(shade.onFinished, () =>
                {
                    OpenFightWindow.Open();
                }, true);

                EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, CheckAutoStart, true);

                foreach (GameObject go in attackReserveGoList)
                {
                    go.SetActive(true);
                }
                break;

            case DungeonType.Teach:
                tgeQuick.gameObject.SetActive(false);
                autoCombat.gameObject.SetActive(false);
                EventDelegate.Add(shade.onFinished, () =>
                {
                    (DungeonMgr.Instance.CurDungeon as TeachDungeon).StartTourCamera();
                }, true);
                break;

            case DungeonType.MANUAL_ARENA:
                // Manual arena starts matchmaking only after the fight window closes.
                EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, () =>
                {
                    Send.SendMsg(SendType.ManualArenaStartSearch);
                }, true);
                EventDelegate.Add(shade.onFinished, () =>
                {
                    OpenFightWindow.Open();
                 }, true);
                foreach (GameObject go in attackReserveGoList)
                {
                    go.SetActive(true);
                }
                break;

            case DungeonType.GuardDungeon:
            case DungeonType.Search:
                EventDelegate.Add(shade.onFinished, OpenFightWindow.Open, true);
                break;

            case DungeonType.GuildDungeon:    
                EventDelegate.Add(shade.onFinished, OpenFightWindow.Open, true);
                // Guild dungeons start the search after the fight window closes and force auto
                // battle and auto skill on; the isAutoBattle check keeps the toggle from switching
                // it back off.
                EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, () =>
                {
                    Send.SendMsg(SendType.ManualArenaStartSearch);
                    if (!isAutoBattle)
                    {
                        ToggleAutoBattle();
                    }
                    autoCastSkillToggle.value = true;
                }, true);
                foreach (GameObject go in attackReserveGoList)
                {
                    go.SetActive(true);
                }
                break;

            case DungeonType.ActivityBossDungeon:
                // The cast is to AttackTDDungeon, so this dungeon type must be backed by that
                // class.
                EventDelegate.Add(shade.onFinished, ((AttackTDDungeon)DungeonMgr.Instance.CurDungeon).StartTourCamera, true);
                foreach (GameObject go in attackReserveGoList)
                {
                    go.SetActive(true);
                }
                break;

            // Guild war PvE hides reserves and the auto-battle button, and starts the battle when
            // the fight window closes.
            case DungeonType.GuildWarPveDungeon:
                autoCombat.gameObject.SetActive(false);
                foreach (GameObject go in attackReserveGoList)
                {
                    go.SetActive(false);
                }
                EventDelegate.Add(shade.onFinished, OpenFightWindow.Open, true);
                EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, ((GuildBattlePveDungeon)DungeonMgr.Instance.CurDungeon).StartBattle, true);
                break;
            case DungeonType.WorldCompetion:
            case DungeonType.PartsCompetition:
                EventDelegate.Add(shade.onFinished, OpenFightWindow.Open, true);
                EventDelegate.Add(OpenFightWindow.instance.OnCloseCallBack, ((GuildFinalPveOne)DungeonMgr.Instance.CurDungeon).StartBattle, true);
                foreach (GameObject go in attackReserveGoList)
                {
                    go.SetActive(true);
                }
                break;
            // Other dungeon types queue no start action and are only logged.
            default:
                Debug.LogError("未操作的副本类型：" + DungeonMgr.Instance.CurDungeon.dungeonType);
                break;

        }

        // OnBattleGetGold parses this label as its running total, so it must start as a number.
        lblGold.text = "0";
       
        // Opens this window as the loading window starts closing; the fade is queued right after
        // on the same one-shot list.
        EventDelegate.Add(BaseWindowWrapper<LoadingWindow>.instance.OnPreCloseCallBack, DoOpen, true);

        // 黑幕淡入淡出的动画
        EventDelegate.Add(BaseWindowWrapper<LoadingWindow>.instance.OnPreCloseCallBack, ResetShade, true);


        // Hides the boss bar and sets it full: real and fade bars at 1, shade at 0.
        if (bossLifebar != null)
        {
            bossLifebar.SetActive(false);
            bossBlood.value = 1;
            bossBloodFade.value = 1;
            bossBloodShade.value = 0;
        }
    }

    /// <summary>
    /// Plays the fade and queues its own hide on onFinished; that entry comes after
    /// ResetWindowView's entries, so the start actions run before the fade object is hidden.
    /// </summary>
    private void ResetShade()
    {
        if (shade != null)
        {
            shade.gameObject.SetActive(true);
            shade.PlayForward();
            EventDelegate.Add(shade.onFinished, () =>
            {
                shade.gameObject.SetActive(false);

            }, true);
        }
    }

    /// <summary>
    /// Eases the fade bar toward the real HP bar each frame and keeps the shade as its complement;
    /// example: HP drops from 1 to 0.6, the fade bar slides from 1 toward 0.6 while the shade rises
    /// toward 0.4.
    /// </summary>
    private void UpdateBossLifeBar()
    {
        if (bossBloodFade != null)
        {
            bossBloodFade.value = NGUIMath.SpringLerp(bossBloodFade.value, bossBlood.value, 1, RealTime.deltaTime);
            bossBloodShade.value = 1 - bossBloodFade.value;
        }
    }

    /// <summary>
    /// Shows the auto-battle guide once per idle spell: in a normal dungeon with reserve guide
    /// cards, outside combat, not in auto and not in another guide, two seconds of waiting start
    /// the circle effect and the StartGuide message.
    /// </summary>
    private void GuideAutoBattle()
    {
        if (!inBattle && !isAutoBattle && DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Normal && !GameGuideMgr.Instance.inGuideID && GameGuideMgr.Instance.ReserveCard.Count > 0)
        {
            waitTime += Time.deltaTime;
            if (waitTime >= 2 && !guideAutoBattle)
            {
                guideAutoBattle = true;
                UIWidgetEffect.BeginEffect(CombatWindow.instance, "UI_GuideCircle", autoCombat.gameObject, true);
                WinMsg.SendMsg(WinMsgType.StartGuide, autoCombat.gameObject);
            }
        }
        else
        {
            // Any interruption resets the wait and the once flag; the effect is kept while auto
            // battle is on, since it then belongs to the auto-battle visuals.
            if (!isAutoBattle)
            {
                UIWidgetEffect.StopEffect(autoCombat.gameObject);
            }
            guideAutoBattle = false;
            waitTime = 0;
        }
    }

    /// <summary>
    /// One-shot start for boss dungeons, registered in ResetWindowView.
    /// </summary>
    private void BossDungeonBegin(object[] _objs)
    {
        OpenFightWindow.Open();
        Send.UnregisterMsg(SendType.ShowBossDungeon, BossDungeonBegin);
    }

    /// <summary>
    /// Payload is sid, slot index and card; slots 4 and up are ignored, as are world boss battles
    /// and non-attack actors.
    /// </summary>
    private void OnCreatPlayerView(object[] _objs)
    {
        if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.DT_WORLD_BOSS)
        {
            return;
        }
        int sid = (int)_objs[0];
        int idx = (int)_objs[1];
        if (idx >= 4)
        {
            return;
        }
        CardInfo card = (CardInfo)_objs[2];

        BaseFightObj obj = ObjectControlMgr.Instance.GetObject(sid);
        if (obj.fightGroupType != FightGroupType.Attack)
        {
            return;
        }

        // A hero's extra active skill replaces the card's own; a null card gives a null skill,
        // which makes SetGroupValue clear the slot.
        RefSkillInfo skill = card != null ?
            RefSkillInfo.GetRefSkillInfo(obj.extraActiveSkillId != 0 ?
                obj.extraActiveSkillId : card.cardData.ActiveSkillID) : null;

        // The slot at idx now belongs to this sid; a later creation at the same idx takes the slot
        // over.
        skillList[sid] = skillView[idx];
        skillList[sid].SetGroupValue(skill, card);
        

        // Restores the portrait color, since OnDieRefresh blackens it.
        skillList[sid].heroIcon.color = Color.white;

        // 第一个被创建的人为队长
        if (idx == 0)
        {
            skillList[sid].leaderSprite.gameObject.SetActive(true);
        }

        // Records the hero sid on the slot, which CastSkill and TryCastSkill send with the skill.
        skillList[sid].SetClickSkill(sid);
        skillGrid.repositionNow = true;

        // Rebuilds the leader-switch list with the new hero included.
        ShowCurLeader();
    }

    private void OnChangeActiveSkill(object[] _objs)
    {
        int sid = (int)_objs[0];
        BaseFightObj obj = ObjectControlMgr.Instance.GetObject(sid);
        if (obj == null)
        {
            return;
        }

        // Uses the extra active skill when set, otherwise the actor's own active skill; a null
        // result clears the slot through SetSkill.
        RefSkillInfo skill = RefSkillInfo.GetRefSkillInfo(obj.extraActiveSkillId != 0 ? obj.extraActiveSkillId : obj.activeSkillId);
        if (!skillList.ContainsKey(sid))
        {
            return;
        }
        skillList[sid].SetSkill(skill);
    }

    private void OnChangeToLeader(object[] _objs)
    {
        int sid = (int)_objs[0];
        if (skillList.ContainsKey(sid))
        {
            skillList[sid].leaderSprite.gameObject.SetActive(true);
        }
        ShowCurLeader();
    }
    /// <summary>
    /// Splits the living heroes into the current leader and the switchable rest, then sets up the
    /// toggle and the panel: with no candidates it collapses the panel, otherwise it sizes the
    /// background to the candidate count.
    /// </summary>
    private void ShowCurLeader()
    {
        if (!PluginSingleton<VersionMgr>.Instance.openChangeLeader)
        {
            return;
        }
        // Copies the map values so the slot list can be walked in a fixed snapshot.
        List<HeroControlGroup> leaderList = new List<HeroControlGroup>(this.skillList.Values);

        List<int> showIDs = new List<int>();
        int curLeader = 0;
        for (int i = 0; i < leaderList.Count; i++)
        {
            var playerData = leaderList[i];
            if (playerData == null)
            {
                // A null slot ends the rebuild early, leaving the panel and proxy as they were.
                return;
            }
            if (playerData.leaderSprite.gameObject.activeSelf)
            {
                curLeader = playerData.actorSid;
            }
            else
            {
                showIDs.Add(playerData.actorSid);
            }
        }
        if (showIDs.Count == 0)
        {
            selectLeaderTween.PlayReverse();
            EventDelegate.Set(selectLeadertoggle.onChange, () =>
            {
                if (is_FirstInCome)
                {
                    is_FirstInCome = false;
                }
                else
                {
                    GameMessage.ShowMessage("noOtherHeroCanSelect");
                }
                
            });
        }
        else
        {
            this.sptBg.width = 600;
            int teamLen = 3;
            //短队的时候--自动缩小背景
            this.sptBg.width -= (teamLen - showIDs.Count) * 150;
            EventDelegate.Set(selectLeadertoggle.onChange, () =>
            {
                if (!this.selectLeadertoggle.value)
                {
                    this.selectLeaderTween.PlayForward();
                }
                else
                {
                    this.selectLeaderTween.PlayReverse();
                }
            });

        }
        // Passes the leader sid, or 0 when no slot shows the leader mark, with the candidate sids
        // to the proxy.
        selectLeaderProxy.SetData(curLeader, showIDs);
    }

    private void OnCancelLeader(object[] _objs)
    {
        int sid = (int)_objs[0];
        if (skillList.ContainsKey(sid))
        {
            skillList[sid].leaderSprite.gameObject.SetActive(false);
        }
    }

    private void OnShowAutoBattle(object[] _objs)
    {
        autoCombat.gameObject.SetActive(true);
    }

    private void OnAutoBattle(object[] _objs)
    {
        ToggleAutoBattle();
    }

    // 战斗状态改变
    private void OnBattleStateChange(object[] _objs)
    {
        // GuideAutoBattle reads this to hold the guide while combat is on.
        inBattle = (bool)_objs[0];
    }

    // 刷新下方替补
    private void OnRefreshReserveView(object[] _objs)
    {
        // Reserve portraits are shown only in dungeon types that use reserves; other types ignore
        // the event.
        if (DungeonMgr.Instance.CurDungeon.dungeonType != DungeonType.EndlessTower &&
            DungeonMgr.Instance.CurDungeon.dungeonType != DungeonType.MANUAL_ARENA &&
            DungeonMgr.Instance.CurDungeon.dungeonType != DungeonType.GuildDungeon &&
            DungeonMgr.Instance.CurDungeon.dungeonType != DungeonType.ActivityBossDungeon &&
            DungeonMgr.Instance.CurDungeon.dungeonType != DungeonType.WorldCompetion &&
            DungeonMgr.Instance.CurDungeon.dungeonType != DungeonType.PartsCompetition)
        {
            return;
        }

        List<CardInfo> reserves = (List<CardInfo>)_objs[0];

        // Example: two reserves fill slots 0 and 1 with model icons, and the second loop blanks
        // and hides slot 2.
        for (int i = 0; i != reserves.Count; i++)
        {
            RefModel model = RefModel.GetModel(reserves[i].cardData.ModelID);

            RefIcon.SetSprite(attackReserveView[i], model.GetIconID());
            attackReserveGoList[i].SetActive(true);
        }
        for (int i = reserves.Count; i != attackReserveView.Count; i++)
        {
            RefIcon.SetSprite(attackReserveView[i], string.Empty);
            attackReserveGoList[i].SetActive(false);
        }
    }

    private void OnEnergyChangeView(object[] _objs)
    {
        int sid = (int)_objs[0];
        float curEnergy = (float)_objs[1];
        float maxEnergy = (float)_objs[2];

        if (skillList.ContainsKey(sid))
        {
            // Energy is passed as a fraction; example: 50 of 100 gives 0.5, and 100 of 100 gives
            // 1, which triggers the full-energy path.
            skillList[sid].SetEnergyPercent(curEnergy / maxEnergy);
        }
    }

    private void OnHPChangeView(object[] _objs)
    {
        int sid = (int)_objs[0];
        int curHP = (int)_objs[1];
        int maxHp = (int)_objs[2];

        // The boss bar follows only the sid recorded by OnCreatMobView.
        if (sid == bossSid && bossBlood != null)
        {
            bossBlood.value = (float)curHP / maxHp;
            if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.DT_WORLD_BOSS)
            {
                // World boss shows a percent floored at 1; example: 3 of 1000 HP is 0.3, truncated
                // to 0, shown as 1%.
                bossBloodValue.text = (Mathf.Max(1, (int)(((float)curHP / maxHp) * 100f))) + "%";
            }
            else
            {
                bossBloodValue.text = string.Format("{0}/{1}", curHP, maxHp);
                if (typeof(EndlessDungeon).IsAssignableFrom(DungeonMgr.Instance.CurDungeon.GetType()) && ((EndlessDungeon)DungeonMgr.Instance.CurDungeon).entrance == TowerEntranceType.TE_HardChallenge)
                {
                    // Hard-challenge endless battles also store the boss's current HP on the
                    // dungeon.
                    DungeonMgr.Instance.CurDungeon.checkBossHp = curHP;
                }
            }
        }
        if (skillList.ContainsKey(sid))
        {
            float value = (float)curHP / (float)maxHp;
            skillList[sid].SetHpProgress(value);
        }
    }

    // 死亡表现
    private void OnDieRefresh(object[] _objs)
    {
        // Zeroes the slot's bars, darkens the portrait and drops the sid, so later events for it
        // are ignored; the leader list is rebuilt without the hero.
        int sid = (int)_objs[0];
        if (skillList.ContainsKey(sid))
        {
            skillList[sid].SetCDPercent(0f);
            skillList[sid].SetHpProgress(0);
            skillList[sid].SetEnergyPercent(0f);
            skillList[sid].leaderSprite.gameObject.SetActive(false);
            skillList[sid].heroIcon.color = Color.black;
            skillList.Remove(sid);
        }
        ShowCurLeader();
    }

    private void OnBattleGetGold(object[] _objs)
    {
        int value = (int)_objs[0];
        // The label text is the running total; example: "120" plus 30 shows "150", and
        // CombatMgr.curGold gains the same 30.
        lblGold.text = (int.Parse(lblGold.text) + value).ToString();
        CombatMgr.Instance.curGold += value;
        if (isInGoldScale)
        {
            return;
        }
        SoundManager.instance.PlayGoldSound();

        // 放大 弹动的动画
        isInGoldScale = true;
        // Scales the icon to 1.2 in 0.1 s, then ReBackScale brings it back to 1 in another 0.1 s
        // and clears the flag.
        TweenScale tween = TweenScale.Begin(sptGoldIcon.gameObject, 0.1f, new Vector3(1.2f, 1.2f, 1.2f));
        EventDelegate.Add(tween.onFinished, new EventDelegate.Callback(ReBackScale));
    }

    // 缩回原来的大小
    private void ReBackScale()
    {
        TweenScale tween = TweenScale.Begin(sptGoldIcon.gameObject, 0.1f, new Vector3(1, 1, 1));
        EventDelegate.Add(tween.onFinished, () =>
        {
            isInGoldScale = false;
        }
        );
    }

    /// <summary>
    /// The top warning is sent on every encounter, but the bar is set up only the first time, while
    /// it is still hidden.
    /// </summary>
    private void OnCncounterBoss(object[] _objs)
    {
        WinMsg.SendMsg(WinMsgType.ShowTopWarning, CombatMgr.Instance.currentLevelID, CombatMgr.Instance.bossRefID);
        if (bossLifebar != null && !NGUITools.GetActive(bossLifebar))
        {
            // 显示BOSS血条
            bossLifebar.SetActive(true);

            UINormalEffect.BeginEffect(this, "UI_Blood", bossBlood.gameObject, 0f, 0f, true);

            RefCard data = RefCard.GetCardData(CombatMgr.Instance.bossRefID);

            RefIcon.SetSprite(bossIcon, CombatMgr.Instance.bossRefID);
            // A boss level of 0 falls back to the card's level; a positive tower boss level below
            // then replaces the text.
            bossLevel.text = "Lv." + (CombatMgr.Instance.bossLevel == 0 ? data.CardLevel : CombatMgr.Instance.bossLevel);
            bossName.text = data.GetName();
            BaseFightObj obj = ObjectControlMgr.Instance.GetObject((int)_objs[0]);
            if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.DT_WORLD_BOSS)
            {
                // Same floored-percent format for world boss as OnHPChangeView; other dungeons
                // show current over max.
                bossBloodValue.text = (Mathf.Max(1, (int)((obj.CurHP / obj.MaxHP) * 100f))) + "%";
            }
            else
            {
                bossBloodValue.text = string.Format("{0}/{1}", (int)obj.CurHP, (int)obj.MaxHP);
            }
            if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Boss)
            {
                BossOpenFightWindow.Open();
            }
            if (CombatMgr.Instance.towerBossLevel > 0)
            {
                bossLevel.text = "Lv." + CombatMgr.Instance.towerBossLevel;
            }
        }
    }

    // 记录boss的sid
    private void OnCreatMobView(object[] _objs)
    {
        // Index 3 is the boss flag and index 0 the sid; only boss mobs are recorded.
        bool isBoss = (bool)_objs[3];
        if (isBoss)
        {
            bossSid = (int)_objs[0];
        }
    }

    //战斗结束
    private void OnEndFight(object[] _objs)
    {
        DoClose();
    }

    // 自动战斗按钮
    private void OnAutoCombat()
    {
        // Clicks toggle auto battle only in the listed dungeon types; tutorial, boss, world boss
        // and guild war PvE clicks do nothing.
        if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Teach)
        {
            return;
        }
        switch (DungeonMgr.Instance.CurDungeon.dungeonType)
        {
            case DungeonType.Teach:
                return;
            case DungeonType.MANUAL_ARENA:
            case DungeonType.TrailDungeon:
            case DungeonType.EndlessTower:
            case DungeonType.GuardDungeon:
            case DungeonType.GuildDungeon:
            case DungeonType.ActivityBossDungeon:
            case DungeonType.WorldCompetion:
            case DungeonType.PartsCompetition:
            case DungeonType.Normal:
            case DungeonType.Search:
                ToggleAutoBattle();
                break;
        }
    }

    /// <summary>
    /// Flips autoSelect on every attack-side AI; actors not mid-ultimate stop moving, report
    /// completion and lose queued commands, while an actor casting its active skill keeps its
    /// commands and only logs.
    /// </summary>
    private void ToggleAutoBattle()
    {
        foreach (BaseFightObj obj in ObjectControlMgr.Instance.attackObjList.Values)
        {
            if (obj.fightGroupType == FightGroupType.Attack && obj.InAttack && obj.IsActiveSkill(obj.skillInfoMng.castSkillId))
            {
                UnityEngine.Debug.LogError("正在放大招 取消会出事哦");
            }
            else
            {
                if (obj.InMove)
                {
                    obj.InMove = false;

                    // 移动完毕
                    Send.SendMsg(SendType.ActorComplete, obj.sid);
                }
                // 转换模式时清空所有指令
                obj.commandMng.Clear();
            }
            // isAutoBattle takes the last flipped value; with an empty actor list it stays as it
            // was, but the button visuals below still update.
            isAutoBattle = ((PlayerAI)obj.ai).autoSelect = !((PlayerAI)obj.ai).autoSelect;
        }

        autoCombat.gameObject.BeginTween(isAutoBattle);

        // 自动战斗特效
        if (isAutoBattle)
        {
            RefIcon.SetSprite(autoCombat, PluginSingleton<GeneralDefine>.Instance.AutoBattleCloseIcon);
            UINormalEffect.BeginEffect(this, "UI_AutoCombat_1", autoCombat.gameObject, 0f, 0f, true);
            UIWidgetEffect.BeginEffect(this, "UI_AutoCombat_2", autoCombat.gameObject, true);
            // skillCD equal to the full public cooldown marks a cast that was requested but has
            // not started its countdown; turning auto on clears it.
            if (skillCD == PluginSingleton<GeneralDefine>.Instance.SkillPublicCD)
            {
                EndSkillCD();
            }
        }
        else
        {
            UINormalEffect.BeginEffect(this, "UI_AutoCombat_1", autoCombat.gameObject, 0f, 0f, true);
            UIWidgetEffect.StopEffect(autoCombat.gameObject);

            RefIcon.SetSprite(autoCombat, PluginSingleton<GeneralDefine>.Instance.AutoBattleOpenIcon);
        }
        // The guide arrow appears only in manual mode while the player's actor is out of combat.
        if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Normal 
            || DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.TrailDungeon)
        {
            ((NormalDungeon)DungeonMgr.Instance.CurDungeon).ShowArrow(!isAutoBattle && !((NormalDungeon)DungeonMgr.Instance.CurDungeon).playerFightObj.ai.inBattle);
        }

        // 判断自动释放绝招开关是否显示
        NGUITools.SetActive(autoCastSkillToggelTween.gameObject, IsCanAutoBattle());

        // Turning auto off also turns auto-cast off and slides the toggle away.
        if (isAutoBattle)
        {
            autoCastSkillToggelTween.PlayForward();
        }
        else
        {
            autoCastSkillToggle.value = false;
            autoCastSkillToggelTween.PlayReverse();
        }
    }

    /// <summary>
    /// Normal dungeons allow auto battle once the level has a progress record, or, under the VIP
    /// flag, at the required VIP level; the listed types always allow it and the rest never.
    /// </summary>
    private bool IsCanAutoBattle()
    {
        if (DungeonMgr.Instance.CurDungeon == null)
        {
            return false;
        }
        switch (DungeonMgr.Instance.CurDungeon.dungeonType)
        {
            case DungeonType.Normal:
                LevelProgressInfo lpInfo = LevelMgr.Instance.GetLevelProgress(CombatMgr.Instance.currentLevelID);
                if (VersionMgr.Instance.vipopenautobattle)
                {
                    return PlayerInforMgr.Instance.CheckConsumeVipLimit(GeneralDefine.Instance.VipOpenAutoBattleLevel, false) || (null != lpInfo);
                }
                return (null != lpInfo);
            case DungeonType.MANUAL_ARENA:
            case DungeonType.TrailDungeon:
            case DungeonType.EndlessTower:
            case DungeonType.GuardDungeon:
            case DungeonType.GuildDungeon:
            case DungeonType.ActivityBossDungeon:
            case DungeonType.WorldCompetion:
            case DungeonType.PartsCompetition:
            case DungeonType.Search:
                return true;
            default:
                return false;
        }
    }

    private void OnCancelSkilView(object[] _objs)
    {
        // Clears a requested cast whose countdown has not begun, so a cancelled cast does not
        // leave every slot locked.
        if (skillCD == PluginSingleton<GeneralDefine>.Instance.SkillPublicCD)
        {
            EndSkillCD();
        }
    }

    /// <summary>
    /// Only the echo for the recorded caster starts the countdown, run through Launch as a
    /// coroutine.
    /// </summary>
    private void OnCastSkillView(object[] _objs)
    {
        if (castSid == ((int)_objs[0]))
        {
            // 开启共cd
            Launch.Coroutine(OnCutDownTime());
        }
    }

    /// <summary>
    /// Swaps the searching label back to the cooldown overlay on every living slot.
    /// </summary>
    private void OnBeginCastSkill(object[] _objs)
    {
        foreach (int sid in skillList.Keys)
        {
            skillList[sid].searching.SetActive(false);
            skillList[sid].skillCDSprite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Control fills a slot's cooldown to 1, which blocks casting since casting needs a fill of 0;
    /// release clears it only when no shared cooldown is running, otherwise the countdown keeps
    /// setting it.
    /// </summary>
    private void OnActorControlled(object[] _objs)
    {
        int sid = (int)_objs[0];
        bool value = (bool)_objs[1];
        if (!skillList.ContainsKey(sid))
        {
            return;
        }
        if (value)
        {
            skillList[sid].SetCDPercent(1.0f);
        }
        else if (skillCD == 0)
        {
            skillList[sid].SetCDPercent(0f);
        }
    }

    /// <summary>
    /// Silence follows the same rule as control: full overlay while silenced, cleared on release
    /// only when the shared cooldown is 0.
    /// </summary>
    private void OnActorSlience(object[] _objs)
    {
        int sid = (int)_objs[0];
        bool value = (bool)_objs[1];
        if (!skillList.ContainsKey(sid))
        {
            return;
        }
        if (value)
        {
            skillList[sid].SetCDPercent(1.0f);
        }
        else if (skillCD == 0)
        {

            skillList[sid].SetCDPercent(0f);
        }
    }

    /// <summary>
    /// Refuses while the shared cooldown runs; otherwise it sends the command, records the caster
    /// and locks every slot at full cooldown with the searching label until the echo starts the
    /// countdown.
    /// </summary>
    public void CastSkill(int _sid, int _skillID)
    {
        if (skillCD > 0)
        {
            return;
        }

        Req.SendMsg(ReqType.SkillCommand, _sid, _skillID);

        castSid = _sid;
       
        skillCD = PluginSingleton<GeneralDefine>.Instance.SkillPublicCD;

        foreach (int sid in skillList.Keys)
        {
            skillList[sid].SetCDPercent(1);
            skillList[sid].searching.SetActive(true);
            skillList[sid].skillCDSprite.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Counts the shared cooldown down in milliseconds each frame and sets each slot's fill to the
    /// fraction left; example: 3000 ms and a 0.016 s frame take 16 ms off, giving a fill of
    /// 2984/3000.
    /// </summary>
    private IEnumerator OnCutDownTime()
    {
        // castSid is cleared here, which ends the match against that caster's sid.
        castSid = 0;
        skillCD = PluginSingleton<GeneralDefine>.Instance.SkillPublicCD;
        while (skillCD > 0)
        {
            skillCD -= (int)(1000 * Time.deltaTime);
            skillCD = Mathf.Max(0, skillCD);
            foreach (int sid in skillList.Keys)
            {
                skillList[sid].SetCDPercent((float)skillCD / (float)PluginSingleton<GeneralDefine>.Instance.SkillPublicCD);
            }
            // At 0 every slot's fill goes to 0 and the loop ends after this frame.
            if (skillCD <= 0)
            {
                EndSkillCD();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Stops the shared cooldown at once and clears every living slot's fill; it does not stop a
    /// running countdown coroutine, which exits on its next check of skillCD.
    /// </summary>
    private void EndSkillCD()
    {
        castSid = 0;
        skillCD = 0;
        foreach (int sid in skillList.Keys)
        {
            skillList[sid].SetCDPercent(0f);
        }
    }

    // 金币飞行结束的地方
    public Vector3 GetGoldPos()
    {
        // World position of the gold label, used as the target for flying gold.
        return lblGold.gameObject.transform.position;
    }


    /// <summary>
    /// One skill-bar slot: it binds the slot's icons, bars and overlays, tracks the hero sid in
    /// actorSid and the skill id in the inherited sid, and casts through CombatWindow.instance.
    /// </summary>
    public class HeroControlGroup : UIGroup
    {
        public UISprite skillSprite;           //技能图标
        public UISprite skillCDSprite;             // 技能冷却动画图 
        public UISprite heroIcon;              //角色头像
        public UIProgressBarEx skillEnergy;            //能量条
        public UIProgressBarEx hpProgress;          //血条
        public UISprite sptDanger;         //危险红框
        public TweenAlpha tweenDanger;      //危险红框Tween
        public UISprite leaderSprite;      //队长剪头
        public UISprite awakeIcon;
        public int actorSid;
        public GameObject searching;
        public GameObject maxEnergy;

        /// <summary>
        /// Both IDs are kept so SetEnergyPercent can switch the cooldown overlay between skill icon
        /// and hero icon as energy fills or drains.
        /// </summary>
        private string skillIconID = string.Empty;      // 为了减少缓存加载
        private string heroIconID = string.Empty;       // 为了减少缓存加载



        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            // The slot's root gets a UIEventTrigger as its click target, used by SetOnClickCall in
            // SetGroupValue.
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent.GetComponent<Transform>());

            // 技能图标
            skillSprite = _parent.GetChildControl<UISprite>("Spt_SkillIcon");

            // 角色头像
            heroIcon = _parent.GetChildControl<UISprite>("Spt_HeroIcon");

            // 能量条 hp条
            skillEnergy = _parent.GetChildControl<UIProgressBarEx>("UIPrg_Skill");

            hpProgress = _parent.GetChildControl<UIProgressBarEx>("UIPrg_Hp");

            // 技能冷却
            skillCDSprite = _parent.GetChildControl<UISprite>("Spt_SkillCD");

            // hp条危机的红框
            sptDanger = _parent.GetChildControl<UISprite>("Spt_Danger");

            // hp条危机的红框动画
            tweenDanger = _parent.GetChildControl<TweenAlpha>("Spt_Danger");

            // 领队图样
            leaderSprite = _parent.GetChildControl<UISprite>("Spt_LeaderIcon");

            searching = _parent.GetChildControl<Transform>("Lbl_Searching").gameObject;

            awakeIcon = _parent.GetChildControl<UISprite>("Spt_Bg");
        }

        /// <summary>
        /// Empties the slot: no skill icon, no cooldown or energy, full HP and no leader mark.
        /// </summary>
        protected override void ClearGroup()
        {
            base.ClearGroup();
            RefIcon.SetSprite(skillSprite, string.Empty);
            SetCDPercent(0f);
            SetEnergyPercent(0f);
            SetHpProgress(1f);
            leaderSprite.gameObject.SetActive(false);
        }

        /// <summary>
        /// A null skill sets the skill id to 0 and clears the slot without activating it; otherwise
        /// the slot is shown with skill, hero and awaken icons, and a hidden max-energy effect is
        /// created for each call.
        /// </summary>
        public void SetGroupValue(RefSkillInfo skill, CardInfo _card)
        {
            sid = (skill == null) ? 0 : skill.SkillId;

            skillEnergy.value = 0;
            if (skill == null)
            {
                ClearGroup();
                return;
            }

            parent.SetActive(true);

            // 领队标签
            RefIcon.SetSprite(leaderSprite, "captainicon");

            maxEnergy = UIWidgetEffect.BeginEffect(CombatWindow.instance, "UI_MaxEnergy", parent, true).gameObject;
            maxEnergy.SetActive(false);


            // 获得SKILL的ICON
            skillIconID = skill.IconId;
            // 获得角色的ICON
            heroIconID = RefModel.GetModel(_card.cardData.ModelID).GetIconID();

            RefIcon.SetSprite(skillSprite, skillIconID);
            RefIcon.SetSprite(skillCDSprite, heroIconID);
            RefIcon.SetSprite(heroIcon, heroIconID);
            // Picks the awakened or plain frame from the card's IsAwaken flag.
            RefIcon.SetSprite(awakeIcon, _card.cardData.IsAwaken ? "FightAwakeIcon" : "FightNoneAwakeIcon" );

            // Tapping the slot goes to the group's CastSkill, which checks energy and cooldown
            // first.
            SetOnClickCall(CastSkill, false);
        }

        public void SetSkill(RefSkillInfo skill)
        {
            // Keeps the slot's hero, energy and HP, and only swaps the skill id and icon; a null
            // skill clears the slot.
            sid = (skill == null) ? 0 : skill.SkillId;
            if (skill == null)
            {
                ClearGroup();
                return;
            }

            skillIconID = skill.IconId;
            RefIcon.SetSprite(skillSprite, skillIconID);
        }

        private void CastSkill()
        {
            // Tapping does nothing in world boss battles or before the dungeon starts.
            if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.DT_WORLD_BOSS ||
                !(DungeonMgr.Instance.CurDungeon.IsStart()))
            {
                return;
            }

            // Needs energy at exactly 1 and no cooldown overlay; CombatWindow.CastSkill then also
            // checks the shared cooldown.
            if (skillEnergy.value == 1 && skillCDSprite.fillAmount == 0)
            {
                CombatWindow.instance.CastSkill(actorSid, (int)sid);
            }
        }

        /// <summary>
        /// Any fill below 1 switches from the searching label back to the cooldown overlay; a fill
        /// of 1 leaves the searching state that CastSkill set.
        /// </summary>
        public void SetCDPercent(float _percent)
        {
            if (_percent != 1)
            {
                searching.SetActive(false);
                skillCDSprite.gameObject.SetActive(true);
            }

            skillCDSprite.fillAmount = _percent;
        }

        public void SetEnergyPercent(float _percent)
        {
            // Acts only on a change: reaching 1 from below shows the skill icon and the max-energy
            // effect; values under 1 show the hero; repeated 1s and values above 1 change nothing.
            if (skillEnergy.value != 1 && _percent == 1)
            {
                // 展示技能图标
                TweenAlpha.Begin(skillSprite.gameObject, 0.25f, 1);
                TweenAlpha.Begin(heroIcon.gameObject, 0.25f, 0);
                RefIcon.SetSprite(skillCDSprite, skillIconID);
                if (maxEnergy != null)
                {
                    maxEnergy.SetActive(true);
                    maxEnergy.transform.position = parent.transform.position;
                    WinMsg.SendMsg(WinMsgType.ShowGuide, parent);
                    // Energy is set to 1 only here, inside the effect check, so a slot with no
                    // max-energy effect keeps its old energy value and cannot cast.
                    skillEnergy.value = _percent;

                    // 自动放绝杀
                    if (CombatWindow.instance.IsAutoCastSkill())
                    {
                        // Auto-cast uses the tap path, so world boss and not-started checks still
                        // apply.
                        CastSkill();
                    }
                }
            }
            else if (_percent < 1)
            {
                if (maxEnergy != null)
                {
                    maxEnergy.SetActive(false);
                }
                // 展示角色头像
                RefIcon.SetSprite(skillCDSprite, heroIconID);

                TweenAlpha.Begin(skillSprite.gameObject, 0.25f, 0);
                TweenAlpha.Begin(heroIcon.gameObject, 0.25f, 1);

                skillEnergy.value = _percent;
            }
        }

        // 能量满且不在冷却中时尝试释放绝招
        public void TryCastSkill()
        {
            // Used by UpdateAutoSkill; besides energy and cooldown it skips heroes that are
            // missing, dead or controlled.
            if (skillEnergy.value == 1 && skillCDSprite.fillAmount == 0)
            {
                BaseFightObj obj = ObjectControlMgr.Instance.GetObject(actorSid);
                if (obj == null || obj.IsDeath())
                {
                    return;
                }
                if (obj.InBeControlled)
                {
                    return;
                }
              
                CombatWindow.instance.CastSkill(actorSid, (int)sid);
            }
        }

        public void SetHpProgress(float _percent)
        {
            hpProgress.value = _percent;

            // 危险
            sptDanger.enabled = _percent <= PluginSingleton<GeneralDefine>.Instance.HpDangerShowPer && _percent != 0;
            tweenDanger.enabled = _percent <= PluginSingleton<GeneralDefine>.Instance.HpDangerShowPer && _percent != 0;
        }


        public void SetClickSkill(int _sid)
        {
            actorSid = _sid;
        }
    }

    #region 战斗聊天系统

    private void OnChatNotify(NetworkPacket _msg)
    {
        // Below the chat level the badge is hidden and no count is read.
        if (!PlayerInforMgr.Instance.ChcekConsumeLevel(RefGeneral.GetIntValue("ChatOpenLevel", 0), false))
        {
            lblChatNum.gameObject.SetActive(false);
            return;
        }
        // 打开聊天界面时不显示提示
        if (ChatWindow.instance.hasOpen)
        {
            return;
        }


        // Shows the badge while ChatMgr reports any unread messages, unless the chat window is
        // open.
        lblChatNum.gameObject.SetActive(Singleton<ChatMgr>.Instance.GetNewChatCount() > 0);
    }

    private void OnWindowOpen(params object[] _objs)
    {
        BaseWindow win = (BaseWindow)_objs[0];
        if (win == ChatWindow.instance)
        {
            lblChatNum.gameObject.SetActive(false);
        }
    }

    #endregion


    #region 伤害测试当中的关卡界面
    //积分制
    private void OnBattleScoreChange(object[] _objs)
    {
        int score = (int)_objs[0];
        // The growth label animates from its current value toward this target score.
        scoreGrowth.SetTarget(score);
    }

    private void OnChangeDamage(object[] _objs)
    {
        int damage = (int)_objs[0];
        lblGuildDamage.text = damage.ToString();
    }


    private void OnShowGuildBuff(object[] _objs)
    {
        bool value = (bool)_objs[0];
        lblGuildBuff.gameObject.SetActive(value);
    }

    private void OnShowExtraSkillEffect(object[] _objs)
    {
        // Both payload values are looked up as actor sids in skillList, and each slot found plays
        // the highlight effect.
        int showSkillID = (int)_objs[0];
        int showSid = (int)_objs[1];
        if (skillList.ContainsKey(showSkillID))
        {
            UINormalEffect.BeginEffect(this, "UI_HTJN_01", skillList[showSkillID].parent, 0f, 1f, true);
        }
        if (skillList.ContainsKey(showSid))
        {
            UINormalEffect.BeginEffect(this, "UI_HTJN_01", skillList[showSid].parent, 0f, 1f, true);
        }
    }

    private void OnChangeRemainHp(object[] _objs)
    {
        int remainHp  = (int)_objs[0];
        int totalHp = (int)_objs[1];
        // NGUI color markup sets the remaining value apart; the bar is held at 0 or above, so a
        // negative remainder shows an empty bar.
        lblSearchValue.text = "[ffff00]" + remainHp +  "[-]/" + totalHp;
        pgsSearchValue.value = Mathf.Max(0, (float)remainHp / (float)totalHp);
    }
    #endregion

    #region 世界BOSS相关控件逻辑

    #region 视频录制逻辑

    private void OnWeRecStartClick()
    {
        PluginSingleton<ThirdPlatformMgr>.Instance.WeRecSDKInterface(1);
    }

    private void OnWeRecEndClick()
    {
        PluginSingleton<ThirdPlatformMgr>.Instance.WeRecSDKInterface(2);
    }

    /// <summary>
    /// Both record buttons are hidden when recording is closed, unsupported or in a tutorial;
    /// otherwise exactly one shows, start when not recording.
    /// </summary>
    private void RefreshButtonState(bool showStart)
    {
        if (VersionMgr.Instance.GetCloseWeRec() || !VersionMgr.Instance.supportWeRec ||
            DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Teach)
        {
            btnWeRecStart.gameObject.SetActive(false);
            btnWeRecEnd.gameObject.SetActive(false);
            return;
        }
        btnWeRecStart.gameObject.SetActive(showStart);
        btnWeRecEnd.gameObject.SetActive(!showStart);
    }

    /// <summary>
    /// When recording, isRecording true passes false, which shows the end button.
    /// </summary>
    private void OnUpdateRecordState(params object[] _objs)
    {
        RefreshButtonState(!PluginSingleton<VersionMgr>.Instance.isRecording);
    }

    #endregion
    // 伤害排行的一行
    public class UIRankGroup : UIGroup
    {
        /// <summary>
        /// One damage-rank row: rank number, player name and a bar of damage over boss HP.
        /// </summary>
        public UILabelEx rankValue;
        public UILabelEx name;
        public UIProgressBarEx progress;



        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            rankValue = _parent.GetChildControl<UILabelEx>("Lbl_Rank");      // 排名的数字
            name = _parent.GetChildControl<UILabelEx>("Lbl_Name");           // 名字
            progress = _parent.GetChildControl<UIProgressBarEx>("UIPrg_AtkValue");  // 进度条
        }

        public void SetGroupValue(core.BossLevelDamageInfo.data _data, int _rank, float _maxHp)
        {
            // A null entry hides and clears the row.
            parent.SetActive(_data != null);
            if (_data == null)
            {
                ClearGroup();
                return;
            }

            rankValue.text = _rank.ToString() + ".";

            name.text = _data.playername;
            // Example: 25000 damage on a 100000 HP boss gives a bar at 0.25.
            progress.value = _data.damage / _maxHp;
        }

        public void SetWorldBoss(WorldBossMgr.WorldBossDamageInfo _data, int _rank, float _maxHp)
        {
            parent.SetActive(_data != null);
            if (_data == null)
            {
                ClearGroup();
                return;
            }

            rankValue.text = _rank.ToString() + ".";

            name.text = _data.playerName;
            progress.value = _data.damage / _maxHp;
        }
    }

    /// <summary>
    /// Walks the boss damage list into the rows; the player's own entry is shown apart and removed
    /// from CombatMgr's list, so the next entry moves into that index; rows past the list length
    /// are cleared.
    /// </summary>
    private void RefreshBossRank()
    {
        RefCard card = RefCard.GetCardData(CombatMgr.Instance.bossRefID);
        playerName.text = PlayerInforMgr.Instance.playerInfo.name;
        int index = 0;

        while (index < rankGroup.Length && index < CombatMgr.Instance.bossDamage.Count)
        {
            if (CombatMgr.Instance.bossDamage[index].playername.Equals(playerName.text))
            {
                // Example: list A, player, B; index 0 fills row 1 with A; at index 1 the player's
                // rank text is set to "1" and the entry removed; B then fills row 2.
                rankValue.text = index.ToString();
                percentDamage.text = (CombatMgr.Instance.bossDamage[index].damage / card.GetGrowHp(CombatMgr.Instance.bossLevel)).ToString("F2");
                CombatMgr.Instance.bossDamage.RemoveAt(index);
            }
            else
            {
                rankGroup[index].SetGroupValue(CombatMgr.Instance.bossDamage[index], index + 1, card.GetGrowHp(CombatMgr.Instance.bossLevel));
                index++;
            }
        }
        for (int i = CombatMgr.Instance.bossDamage.Count; i < rankGroup.Length; i++)
        {
            rankGroup[i].SetGroupValue(null, 0, 0);
        }
    }

    

    /// <summary>
    /// Clears every row, fills up to five from the world boss list, and shows the player's share
    /// and rank; example: total damage 2500 on 100000 HP shows "2.50%".
    /// </summary>
    private void RefreshWorldBossRank()
    {
        RefCard card = RefCard.GetCardData(CombatMgr.Instance.bossRefID);
        float hp = card.GetGrowHp(CombatMgr.Instance.bossLevel);
        playerName.text = PlayerInforMgr.Instance.playerInfo.name;
        int rankGroupLen = rankGroup.Length;
        int damageListLen = Mathf.Min(Singleton<WorldBossMgr>.Instance.worldBossDamageList.Count, rankGroupLen);
       
        foreach (UIRankGroup item in rankGroup)
        {
            item.SetWorldBoss(null, 0, 0);
        }
        for (int i = 0; i < damageListLen; i++)
        {
            rankGroup[i].SetWorldBoss(Singleton<WorldBossMgr>.Instance.worldBossDamageList[i], i + 1, hp);
        }

        //  总伤害 / maxHp
        percentDamage.text = ((Singleton<WorldBossMgr>.Instance.totalDamage * 100f) / hp).ToString("F2") + "%";

        //  判断一下自己的排名 如果是1-10范围内 显示排名 否则显示10名外
        int rankInt;
        // A rank string that fails to parse counts as 0, which falls into the outside-top-ten
        // text.
        try
        {
            rankInt = int.Parse(Singleton<WorldBossMgr>.Instance.rank);
        }
        catch
        {
            rankInt = 0;
        }
        // Ranks 1 to 10 show with their suffix; 0 or anything above 10 shows the out-of-range
        // text.
        if (rankInt <= 10 && rankInt != 0)
        {
            rankValue.text = Singleton<WorldBossMgr>.Instance.rank + GameMessage.GetLang("Ming");
        }
        else
        {
            rankValue.text = GameMessage.GetLang("OutofTenRank");
        }

        // Slides the rank list in each time it is refreshed.
        tweenPos.PlayForward();
    
    }

    private void OnChangeBattleTime(object[] _objs)
    {
        int value = (int)_objs[0];
        RefreshLimitTime(value);
    }

    /// <summary>
    /// Under 10 seconds the label turns red and blinks; it stays so for the rest of the battle,
    /// since only ShowCtrl restores it.
    /// </summary>
    private void RefreshLimitTime(int limitTime)
    {
        if (limitTime < 10)
        {
            timeAlphaTween.enabled = true;
            lblTime.color = Color.red;
        }
        lblTime.text = TimeUtil.SecondsToTime_Twe(limitTime);
    }



    private void OnChangeGuildWarTime(object[] _objs)
    {
        int value = (int)_objs[0];
        lblGuildWarTime.text = GameMessage.GetLang("GuildWarEndTime") + TimeUtil.SecondsToTime_Twe(value);
    }

    /// <summary>
    /// Only TrialHp endless battles show waves; wave 1 updates the counter without a warning, the
    /// last wave warns of the boss, and others show TrailWaveNum at that wave; example: wave 3 of 5
    /// shows "3/5" and TrailWaveNum[3].
    /// </summary>
    private void OnChangeBattleWave(object[] _objs)
    {
        if (DungeonMgr.Instance.CurDungeon.dungeonType != DungeonType.EndlessTower)
        {
            return;
        }
        if (DungeonMgr.Instance.CurDungeon.battleType != BattleType.TrialHp)
        {
            return;
        }
        int wave = (int)_objs[0];
        int maxWave = (int)_objs[1];

        lblWave.text = wave + "/" + maxWave;

        if (wave == 1)
        {
            return;
        }

        if (wave == maxWave)
        {
            warningBoss.SetActive(true);
            warningWave.SetActive(false);
        }
        else
        {
            warningBoss.SetActive(false);
            warningWave.SetActive(true);
            lblWarning.text = PluginSingleton<GeneralDefine>.Instance.TrailWaveNum[wave];
        }
        lblWarning.enabled = true;
        containWarning.gameObject.SetActive(true);
        containWarning.alpha = 0;
        // The warning fades in and stays on until this time, when OnUpdateWarning turns it off and
        // unhooks itself.
        endWarningTime = Time.time + WarningTime;
        warningAlphaTween.enabled = true;
        warningAlphaTween.ResetToBeginning();
        warningAlphaTween.PlayForward();
        EventDelegate.Add(WindowManager.Instance.onUpdate, OnUpdateWarning);
    }

    private void OnChangeBattleCondition(object[] _objs)
    {
        RefreshCondition();
    }

    /// <summary>
    /// The leave button is enabled only when the countdown reaches 0 or below; until then the tip
    /// shows the seconds left.
    /// </summary>
    private void OnChangeWorldBossOverLimit(object[] _objs)
    {
        int value = (int)_objs[0];
        btnOverFight.enabled = value <= 0;
        lblOverFightTip.enabled = value > 0;
        lblOverFightTip.text = value + GameMessage.GetLang("SceondsToLeaveFight");
    }

    private void OnUpdateWarning()
    {
        if (Time.time >= endWarningTime)
        {
            warningAlphaTween.enabled = false;
            lblWarning.enabled = false;
            EventDelegate.Remove(WindowManager.Instance.onUpdate, OnUpdateWarning);
        }
    }

    /// <summary>
    /// Hands the early-leave request to the current dungeon; types other than world boss and guild
    /// war PvE are only logged.
    /// </summary>
    private void OnOverFightClick()
    {
        switch (DungeonMgr.Instance.CurDungeon.dungeonType)
        {
            case DungeonType.DT_WORLD_BOSS:
                (DungeonMgr.Instance.CurDungeon as WorldBossDungeon).OverFightHandle();
                break;
            case DungeonType.GuildWarPveDungeon:
                (DungeonMgr.Instance.CurDungeon as GuildBattlePveDungeon).OverFightHandle();
                break;
            default:
                Debug.LogError("未处理的类型:" + DungeonMgr.Instance.CurDungeon.dungeonType);
                break;
        }
    }

    #endregion

    #region 通关条件

    // 通关条件的显示
    private void RefreshCondition()
    {
        // Reads the endless dungeon's conditions, hides all three labels, then shows up to three,
        // each colored by state; null entries leave their label hidden.
        const int maxCount = MaxConditionShow;
        List<DungeonCondition> collections = ((EndlessDungeon)DungeonMgr.Instance.CurDungeon).conditionList;
        int count = collections.Count > maxCount ? maxCount : collections.Count;
        lblConditionOne.enabled = false;
        lblConditionTwo.enabled = false;
        lblConditionThree.enabled = false;
        UILabelEx[] lblList = new UILabelEx[] { lblConditionOne, lblConditionTwo, lblConditionThree };

        for (int i = 0; i < count; i++)
        {
            DungeonCondition data = collections[i];
            if (data == null || data.refCondition == null)
            {
                continue;
            }

            UILabelEx child = lblList[i];
            child.enabled = true;
            child.text = data.refCondition.GetComment();
            switch (data.state)
            {
                case DungeonConditionState.Failure:
                    child.color = Color.red;
                    break;
                case DungeonConditionState.Processing:
                    child.color = Color.white;
                    break;
                case DungeonConditionState.Success:
                    child.color = Color.green;
                    break;
            }
        }
    }


    #endregion
}
