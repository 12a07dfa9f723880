/*
 * Shows the end-of-battle result panel for many battle modes from one prefab. Each mode's Open
 * method resets every child tweener, restarts the win background tween, hides every mode's object
 * group through HideAll, turns on its own group, fills labels from its arguments and manager
 * singletons, usually plays a win or fail effect with a sound, and opens the window. Most modes
 * chain a panel fade to the end of the background tween. That panel's finish then starts count-up
 * labels, the chest-point coroutine or the per-frame ladder animation. Fields such as gcScore,
 * startCount, rewardGold and rewardScore carry values from an Open call to those later callbacks,
 * so a second Open before they fire overwrites them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using core;
using UnityEngine;


public class ArenaResultWindow : BaseWindowWrapper<ArenaResultWindow>
{
    /// <summary>
    /// Outcome code read by the chest and damage logic: 0 counts as a win for the chest score in
    /// InitChestPoint and for the damage record. The honor arena also tells 1 and 2 apart by their
    /// effects. Within this class only OpenFriendArenaResultWindow writes it, as 0 or 1.
    /// </summary>
    public int result;

    /// <summary>
    /// Every tweener under the prefab, with the window's own alpha and scale tweens nulled out.
    /// Each Open resets and disables the non-null ones so every panel starts from its first frame
    /// again.
    /// </summary>
    private UITweener[] windowTweens;
    /// <summary>
    /// The win background tween. PlayAfterWinBG chains each mode's panel tween to its finish, so it
    /// must be found for the chains to run.
    /// </summary>
    private UITweener firstTween;


	private UIButton continueFight;
	private UIButton returnCity;
	private UIEventTrigger btnClose;
	private UILabelEx attackName;
	private UILabelEx defenderName;
	private UILabelEx deltaScore;
	private UILabelEx deltaMoney;
	private UILabelEx scoreValue;
	private UILabelEx lblGrade;
	private UISprite sptGrade;
	private UILabelEx nextScoreValue;
	private UILabelEx lblNextGrade;
	private UISprite sptNextGrade;
	/// <summary>
	/// Fades in the button row. Only the end of ShowChestPoint plays it.
	/// </summary>
	private TweenAlpha btnTween;
    /// <summary>
    /// Values stored by an Open call and read later by tween-finish callbacks. The arena, sky
    /// arena, barrier and balance paths reuse them with their own meanings.
    /// </summary>
    private int rewardGold;
    private int rewardScore;
    /// <summary>
    /// Arena grades before and after this battle's score change, compared by CheckGradeUp to decide
    /// whether the grade-change window opens.
    /// </summary>
    private int preGrade;
    private int curGrade;
	private UILabelEx skyArenaAddGold;
	private UILabelEx lblDonate;
    private UILabelEx lblActivity;

	private TweenAlpha containerGrade;
	private TweenAlpha containerLegend;
	private UILabelEx ladderScore;
	private UISprite scoreArrow;
	private UILabelEx chgLadderScore;
	private UILabelEx winRate;
	private UIBasicSprite sptProgress;
	private UILabelEx lblProgress;
	private UILabelEx ladderGrade;
	private UISprite gradeIcon;
	private UITexture gradeTex;
    private UILabelEx failTip;
	private UILabelEx legendRank;
	private UISprite rankArrow;
	private UILabelEx chgRank;
	private UIWidget nextContainer;
    /// <summary>
    /// Ladder result from the server, replaced on each OpenLadderResult. CheckLadderResultShow
    /// reads it on every frame of the ladder animation.
    /// </summary>
    private c2g.S_LadderArena_CommitRoundResult.data ladderResult = new c2g.S_LadderArena_CommitRoundResult.data();
	/// <summary>
	/// Animation fractions from 0 to 1. prePercentGrade lags percentGrade by one update so that a
	/// grade crossing can be detected, and percentLegend drives the legend rank count.
	/// </summary>
	private float prePercentGrade;
	private float percentGrade;
	private float percentLegend;
	/// <summary>
	/// Set by CheckLadderResultShow once the reached grade is the last one in the grade table. It
	/// switches UpdateLadderGrade from animating the grade bar to animating the legend panel.
	/// </summary>
	private bool addLegend;
	/// <summary>
	/// True while the ladder grade-change window is open. UpdateLadderGrade does nothing until that
	/// window's close callback clears it.
	/// </summary>
	private bool playEffect;

	private UIButton damageButton;
	private UIWidget chestContainer;

	/// <summary>
	/// Object groups, one per mode. HideAll turns all of them off and each Open turns only its own
	/// group back on.
	/// </summary>
	private List<GameObject> arenaGo = new List<GameObject>();
	private List<GameObject> skyArenaGo = new List<GameObject>();
	private List<GameObject> tdGo = new List<GameObject>();
	private List<GameObject> friendArenaGo = new List<GameObject>();
	private List<GameObject> guildPvpGo = new List<GameObject>();
	private List<GameObject> tournamentGo = new List<GameObject>();
	private List<GameObject> ladderGo = new List<GameObject>();
	private List<GameObject> honorGo = new List<GameObject>();
	private List<GameObject> guildFinalGo = new List<GameObject>();
	private List<GameObject> barrierArenaGo = new List<GameObject>();
	private List<GameObject> balanceArenaGo = new List<GameObject>();
	/// <summary>
	/// Three chest-point toggles. Lit toggles show progress toward the next guess chest, and
	/// ShowChestPoint lights them one by one.
	/// </summary>
	private UIToggle[]  tgeChest = new UIToggle[3];
    /// <summary>
    /// Chest points after this battle and the number already lit before it. InitChestPoint computes
    /// startCount from gcScore, and ShowChestPoint counts from startCount up to gcScore.
    /// </summary>
    private int gcScore;
    private int startCount;
    private UIGrid tdWinGrid;
    private UIWidget tdLost;

    private GameObject honorLostGo;
    private GameObject honorWinGo;
    private GameObject honorFinalLostGo;
    private GameObject honorFinalWinGo;

	private GameObject barrierLostGo;
	private GameObject barrierWinGo;

	private GameObject balanceGo;
	private GameObject balanceScoreGo;
	
    private UILabel lblBarrierReward;
    private UILabel lblPreRank;
    private UILabel lblNowRank;
    private UILabel lblReward;

	private UILabel lblHonorFinalWinAdd;
	private UILabel lblHonorFinalWinNow;
	private UILabel lblHonorFinalLoseAdd;
	private UILabel lblHonorFinalLoseNow;
	

    private UILabelEx nowScore;
	private UILabelEx chgScore;
	private UILabelEx killNum;
	private UILabelEx chgDonate;

    private UILabel lblBalanceAreanReward;
    private UILabel lblBalanceAreanCurrentCoin;
    private UILabel lblBalanceAreanAfterCoin;
    private UISprite sptBalanceAreanChange;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        // The background tween is looked up by name so every mode panel can wait for it through
        // PlayAfterWinBG.
        firstTween = uiPrefab.GetChildControl<UITweener>("Spt_WinBG");
        // Passing true includes inactive children, so hidden mode panels are reset on open as
        // well.
        windowTweens = uiPrefab.GetComponentsInChildren<UITweener>(true);
        // The window's own open animations are removed by clearing their slots. The reset loops in
        // each Open skip null entries, so they don't restart those animations.
        Array.Clear(windowTweens, Array.IndexOf(windowTweens, uiWindow.tweenAlpha), 1);
		Array.Clear(windowTweens, Array.IndexOf(windowTweens, uiWindow.tweenScale), 1);
		continueFight = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_OneMoreTime");
		returnCity = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Return");
		// The lower background gets an event trigger so that HideAll can make a tap on it close
		// the window when the ladder give-up flag is set.
		btnClose = NGUITools.AddMissingComponent<UIEventTrigger>(uiPrefab.GetChildControl<Transform>("Spt_BgDown"));
		EventDelegate.Set(continueFight.onClick, OnReturn);
		// Return-to-city ignores the mode, while the continue button goes through OnReturn to a
		// mode-specific window.
		EventDelegate.Set(returnCity.onClick, MainWindow.instance.ReturnCityMainWindow);
		attackName = uiPrefab.GetChildControl<UILabelEx>("VSInfo/Lbl_NameLeft");
		defenderName = uiPrefab.GetChildControl<UILabelEx>("VSInfo/Lbl_NameRight");
		deltaScore = uiPrefab.GetChildControl<UILabelEx>("Container_Score/Lbl_Add");
		deltaMoney = uiPrefab.GetChildControl<UILabelEx>("Lbl_Gold");
		scoreValue = uiPrefab.GetChildControl<UILabelEx>("Container_Score/Lbl_Now");
		lblGrade = uiPrefab.GetChildControl<UILabelEx>("Container_Score/Lbl_Grade");
        sptGrade = uiPrefab.GetChildControl<UISprite>("Container_Score/Lbl_Grade/Spt_LevelPicture");
        nextContainer = uiPrefab.GetChildControl<UIWidget>("Container_Next");
		nextScoreValue = uiPrefab.GetChildControl<UILabelEx>("Container_Next/Lbl_NextGrade");
		lblNextGrade = uiPrefab.GetChildControl<UILabelEx>("Container_Next/Lbl_NextGrade/Lbl_Grade");
        sptNextGrade = uiPrefab.GetChildControl<UISprite>("Container_Next/Lbl_NextGrade/Lbl_Grade/Spt_LevelPicture");
		skyArenaAddGold = uiPrefab.GetChildControl<UILabelEx>("Lbl_SkyGold");

        tdWinGrid = uiPrefab.GetChildControl<UIGrid>("TD_Win");
        tdLost = uiPrefab.GetChildControl<UIWidget>("TD_Lose");

		containerGrade = uiPrefab.GetChildControl<TweenAlpha>("TeamArena/Container_Grade");
		// Both ladder containers are switched on here. From then on their alpha tweens, not
		// SetActive, decide which one is seen.
		containerGrade.gameObject.SetActive(true);
		containerLegend = uiPrefab.GetChildControl<TweenAlpha>("TeamArena/Container_Legend");
		containerLegend.gameObject.SetActive(true);
		sptProgress = uiPrefab.GetChildControl<UIBasicSprite>("TeamArena/Container_Grade/Spt_Progress");
		lblProgress = uiPrefab.GetChildControl<UILabelEx>("TeamArena/Container_Grade/Lbl_Progress");
		ladderGrade = uiPrefab.GetChildControl<UILabelEx>("TeamArena/Container_Grade/Lbl_Level");
		gradeIcon = uiPrefab.GetChildControl<UISprite>("TeamArena/Container_Grade/Spt_Icon");
		gradeTex = uiPrefab.GetChildControl<UITexture>("TeamArena/Container_Grade/Texture_Level");
        failTip = uiPrefab.GetChildControl<UILabelEx>("TeamArena/Container_Grade/Lbl_FailTip");
		ladderScore = uiPrefab.GetChildControl<UILabelEx>("TeamArena/Lbl_Integral");
		scoreArrow = uiPrefab.GetChildControl<UISprite>("TeamArena/Lbl_Integral/Spt_JT");
		chgLadderScore = uiPrefab.GetChildControl<UILabelEx>("TeamArena/Lbl_Integral/Lbl_Value");
		winRate = uiPrefab.GetChildControl<UILabelEx>("TeamArena/Lbl_WinRate");
		legendRank = uiPrefab.GetChildControl<UILabelEx>("TeamArena/Container_Legend/Lbl_Rank");
		rankArrow = uiPrefab.GetChildControl<UISprite>("TeamArena/Container_Legend/Lbl_Rank/Spt_JT");
		chgRank = uiPrefab.GetChildControl<UILabelEx>("TeamArena/Container_Legend/Lbl_Rank/Lbl_Value");

		// Each list is cleared before it is filled, so a repeated init doesn't duplicate entries.
		arenaGo.Clear();
		arenaGo.Add(uiPrefab.GetChildControl<Transform>("Container_Score").gameObject);
		arenaGo.Add(uiPrefab.GetChildControl<Transform>("Lbl_Gold").gameObject);
		arenaGo.Add(uiPrefab.GetChildControl<Transform>("Container_Next/Lbl_NextGrade").gameObject);
		
		skyArenaGo.Clear();
		skyArenaGo.Add(uiPrefab.GetChildControl<Transform>("Lbl_SkyGold").gameObject);

		tdGo.Clear();
		tdGo.Add(tdWinGrid.gameObject);
		tdGo.Add(tdLost.gameObject);

		friendArenaGo.Clear();
		friendArenaGo.Add(uiPrefab.GetChildControl<Transform>("PK_Win").gameObject);
		friendArenaGo.Add(uiPrefab.GetChildControl<Transform>("PK_Lose").gameObject);

		guildPvpGo.Clear();
		guildPvpGo.Add(uiPrefab.GetChildControl<Transform>("Lbl_Donate").gameObject);

		tournamentGo.Clear();
		tournamentGo.Add(uiPrefab.GetChildControl<Transform>("Championship").gameObject);
        
		ladderGo.Clear();
		ladderGo.Add(uiPrefab.GetChildControl<Transform>("TeamArena").gameObject);

		// honorGo holds the normal and final-stage win and lose panels. OpenHonorArena turns all
		// four on and then picks among them.
		honorGo.Clear();
		honorLostGo = uiPrefab.GetChildControl<Transform>("HonorArena_Lose").gameObject;
		honorWinGo = uiPrefab.GetChildControl<Transform>("HonorArena_Win").gameObject;
	    honorGo.Add(honorWinGo);
		honorGo.Add(honorLostGo);
		
		honorFinalLostGo = uiPrefab.GetChildControl<Transform>("HonorFinalArena_Lose").gameObject;
		honorFinalWinGo = uiPrefab.GetChildControl<Transform>("HonorFinalArena_Win").gameObject;
		honorGo.Add(honorFinalWinGo);
		honorGo.Add(honorFinalLostGo);

		barrierArenaGo.Clear();
		barrierLostGo = uiPrefab.GetChildControl<Transform>("RichRisk_Lose").gameObject;
		barrierWinGo = uiPrefab.GetChildControl<Transform>("RichRisk_Win").gameObject;
		barrierArenaGo.Add(barrierLostGo);
		barrierArenaGo.Add(barrierWinGo);
        lblBarrierReward = uiPrefab.GetChildControl<UILabel>("RichRisk_Win/Lbl_Reward");

		balanceArenaGo.Clear();
	    lblBalanceAreanReward = uiPrefab.GetChildControl<UILabel>("BalanceArena/Lbl_Reward");
        lblBalanceAreanCurrentCoin = uiPrefab.GetChildControl<UILabel>("BalanceArena/Score/Lbl_Current");
        lblBalanceAreanAfterCoin = uiPrefab.GetChildControl<UILabel>("BalanceArena/Score/Lbl_After");
        sptBalanceAreanChange = uiPrefab.GetChildControl<UISprite>("BalanceArena/Score/Spt_Arrow");

        balanceGo = uiPrefab.GetChildControl<Transform>("BalanceArena").gameObject;
		balanceScoreGo = uiPrefab.GetChildControl<Transform>("BalanceArena/Score").gameObject;
        // The balance group includes the labels and arrow as well as their parent, so HideAll
        // turns off each of them.
        balanceArenaGo.Add(balanceGo);
        balanceArenaGo.Add(lblBalanceAreanReward.gameObject);
        balanceArenaGo.Add(lblBalanceAreanCurrentCoin.gameObject);
        balanceArenaGo.Add(lblBalanceAreanAfterCoin.gameObject);
        balanceArenaGo.Add(sptBalanceAreanChange.gameObject);

		lblPreRank = uiPrefab.GetChildControl<UILabel>("HonorArena_Win/Lbl_RankBefore");
		lblNowRank = uiPrefab.GetChildControl<UILabel>("HonorArena_Win/Lbl_RankAfter");
		lblReward = uiPrefab.GetChildControl<UILabel>("HonorArena_Win/Lbl_Reward");
		btnTween = uiPrefab.GetChildControl<TweenAlpha>("Container_Btn");

		damageButton = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Damage");
		chestContainer = uiPrefab.GetChildControl<UIWidget>("Container_OpenChest");
        tgeChest[0] = uiPrefab.GetChildControl<UIToggle>("Container_OpenChest/Tge_1");
        tgeChest[1] = uiPrefab.GetChildControl<UIToggle>("Container_OpenChest/Tge_2");
        tgeChest[2] = uiPrefab.GetChildControl<UIToggle>("Container_OpenChest/Tge_3");

		lblDonate = uiPrefab.GetChildControl<UILabelEx>("Lbl_Donate/Lbl_Donate");
        lblActivity = uiPrefab.GetChildControl<UILabelEx>("Lbl_Donate/Lbl_Activity");

		lblHonorFinalWinAdd = uiPrefab.GetChildControl<UILabel>("HonorFinalArena_Win/Lbl_Add");
		lblHonorFinalLoseAdd = uiPrefab.GetChildControl<UILabel>("HonorFinalArena_Lose/Lbl_Add");
		lblHonorFinalWinNow = uiPrefab.GetChildControl<UILabel>("HonorFinalArena_Win/Lbl_Now");
		lblHonorFinalLoseNow = uiPrefab.GetChildControl<UILabel>("HonorFinalArena_Lose/Lbl_Now");

		// The toggles start unlit. Most Open methods clear them again before InitChestPoint
		// relights the points already earned.
		HideAllTgeChest();

		nowScore = uiPrefab.GetChildControl<UILabelEx>("Container_WarPvp/Lbl_Score");
		chgScore = uiPrefab.GetChildControl<UILabelEx>("Container_WarPvp/Lbl_Score/Lbl_Add");
		killNum = uiPrefab.GetChildControl<UILabelEx>("Container_WarPvp/Lbl_KillNum");
		chgDonate = uiPrefab.GetChildControl<UILabelEx>("Container_WarPvp/Lbl_Reward");


		guildFinalGo.Add(uiPrefab.GetChildControl<Transform>("Container_WarPvp").gameObject);


		// The damage button opens the damage statistics, whose source depends on the current
		// dungeon type.
		EventDelegate.Set(damageButton.onClick, OnDamageButtonClick);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
    }

    protected override void OnClose()
    {
        base.OnClose();
		// Stops the per-frame ladder animation that BeginUpdate registered. Without this it would
		// keep running on the window manager's update after the window closes.
		EventDelegate.Remove(WindowManager.Instance.onUpdate, UpdateLadderGrade);
    }

    private void OnDamageButtonClick()
    {
        // Guild war and ladder battles pass a list of records kept by their managers. Every other
        // mode builds one record from the combat manager's attacker and defender names, server
        // names, team powers and the dungeon's damage lists, marking the attacker as winner when
        // result is 0.
        var isReserver = DungeonMgr.Instance.IsInterServer();
        // Only the manual arena passes true as the last argument of OpenResultInfo.
        var isRoundTwo = DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.MANUAL_ARENA;
        if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.GuildWarPvpDungeon)
        {
            ArenaDamageStatisticsWindow.instance.OpenResultInfoList(GuildWarMgr.Instance.damageRecordList, isReserver);
        }
        else if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.LADDER_ARENA)
        {
            ArenaDamageStatisticsWindow.instance.OpenResultInfoList(LadderArenaMgr.Instance.damageRecordList, isReserver);
        }
        else
        {
            ArenaDamageStatisticsWindow.instance.OpenResultInfo(new DamageRecordInfo(ArenaCombatMgr.Instance.attackInfo.name,
                ArenaCombatMgr.Instance.defenderInfo.name, LoginMgr.Instance.GetIdAndServerName(ArenaCombatMgr.Instance.attackInfo.serverId), LoginMgr.Instance.GetIdAndServerName(ArenaCombatMgr.Instance.defenderInfo.serverId),
                ArenaCombatMgr.Instance.attackTeam.GetTeamPower(), ArenaCombatMgr.Instance.defenderTeam.GetTeamPower(),
                DungeonMgr.Instance.attackerDamageList, DungeonMgr.Instance.defenderDamageList, result == 0),
                isReserver, isRoundTwo);
        }
		
    }

    public override void OnReturn()
    {
        // Each case sends a restricted message whose action closes every window and opens that
        // mode's entry window. A dungeon type without a case makes the click do nothing.
        switch (DungeonMgr.Instance.CurDungeon.dungeonType)
        {
            case DungeonType.MANUAL_ARENA:
                // Each mode returns to the city, then to its own entry window.
                Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<ArenaCombatWindow>));
                break;
            case DungeonType.Arena:
                Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<ArenaCombatWindow>));
                break;
            case DungeonType.Team:
                Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<CardTeamWindow>));
                break;
			case DungeonType.LADDER_ARENA:
				Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<ArenaCombatWindow>));
				break;
            case DungeonType.BattleArena:
                Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<CombatWindow>));
                break;
            case DungeonType.ActivityBossDungeon:
                Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<TDMapViewWindow>));
                break;
            case DungeonType.GuildWarPvpDungeon:
                Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<GuildPlunderPrepareWindow>));
                break;
			case DungeonType.HONOR_ARENA:
				Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<ArenaCombatWindow>));
				break;
            case DungeonType.Tournaments:
                // The tournament opens the main window first and then the championship window
                // once, when the resource bar reports that it has opened. The true flag makes that
                // handler one-shot.
                Send.SendMsg(SendType.Restrict, new Action(DefaultOpen.OpenMainWindow));
                EventDelegate.Add(PlayerResourceBarWindow.instance.OnOpenCallBack, DefaultOpen.OpenChampionshipWindow, true);
                break;
			case DungeonType.Guild:
				Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<CardTeamWindow>));
				break;
		    case DungeonType.BalanceArena:
		        Send.SendMsg(SendType.Restrict, new Action(WindowManager.Instance.OpenRecordAndCloseAll<BalanceArenaAttackWindow>));
		        break;

        }
    }

    void HideAllTgeChest()
    {
        tgeChest[0].value = false;
        tgeChest[1].value = false;
        tgeChest[2].value = false;
    }

    void InitChestPoint()
    {
        // Works out how many toggles were lit before this battle by taking the points this result
        // adds, which differ for a win and a loss, away from gcScore. A negative value wraps by
        // the points needed per chest. For example, gcScore 2 with a win worth 2 gives 0. With
        // gcScore 1, a win worth 2 and 3 points per chest, -1 becomes 2.
        startCount = gcScore - (result == 0 ? GeneralDefine.Instance.GuessChestWinScore : GeneralDefine.Instance.GuessChestLoseScore );
        if (startCount < 0)
        {
            startCount += GeneralDefine.Instance.GuessChestReqScore;
        }
        // Lights toggles 0 to startCount minus 1. ShowChestPoint then lights the rest.
        for (int i = 0; i < startCount; i++)
        {
            tgeChest[i].value = true;
        }
    }

    void ShareDamage()
    {
        var title = string.Empty;
        var attackerName = string.Empty;
        var defenderName = string.Empty;
        var damege = string.Empty;
    }

    public void OpenArenaResultWindow(int _addScore, int _addGold, int _addExp, int _gcScore)
    {
        for (int i = 0, imax = windowTweens.Length; i != imax; i++)
        {
            if (windowTweens[i] != null)
            {
                windowTweens[i].ResetToBeginning();
                windowTweens[i].enabled = false;
            }
        }
        HideAllTgeChest();

        // Restarting the background tween begins the chain: its finish plays the chest container
        // fade, which then calls OnShowAdd.
        if (firstTween != null) firstTween.gameObject.BeginTween(true);
        gcScore = _gcScore;
        InitChestPoint();
        attackName.text = ArenaCombatMgr.Instance.attackInfo.name;
        defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;
        // SetData registers the chest container handlers before HideAll runs. HideAll only
        // switches objects, so the handlers survive.
        SetData(_addScore, _addGold, _addExp);
        HideAll();
        // The classic arena shows the chest container together with its score, gold and next-grade
        // objects.
        chestContainer.gameObject.SetActive(true);
        foreach (var gameObj in arenaGo)
        {
            gameObj.SetActive(true);
        }
        DoOpen();
    }

    public void OpenFriendArenaResultWindow(bool isWin)
    {
        // Friend battles set result here because InitChestPoint and the damage record read it.
        result = isWin ? 0 : 1;
        for (int i = 0, imax = windowTweens.Length; i != imax; i++)
        {
            if (windowTweens[i] != null)
            {
                windowTweens[i].ResetToBeginning();
                windowTweens[i].enabled = false;
            }
        }
        HideAllTgeChest();

        if (firstTween != null) firstTween.gameObject.BeginTween(true);
        // With gcScore 0, InitChestPoint still lights toggles, but the chest container stays
        // hidden in this mode.
        gcScore = 0;
        InitChestPoint();
        attackName.text = ArenaCombatMgr.Instance.attackInfo.name;
        defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;
        if (isWin)
        {
            UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
        }
        else
        {
            UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
        }
        HideAll();
        // Friend battles show no chest points and play no count-up, only the win or lose panel.
        chestContainer.gameObject.SetActive(false);
        if (isWin)
        {
            friendArenaGo[0].SetActive(true);
        }
        else
        {
            friendArenaGo[1].SetActive(true);
        }
        DoOpen();
    }

    void SetData(int _addScore, int _addGold, int _addExp)
    {
        // The labels start at zero or empty, and OnShowAdd counts them up once the chest container
        // fade finishes.
        deltaMoney.text = "0";
        rewardGold = _addGold;
        deltaScore.text = string.Empty;
        rewardScore = _addScore;
        // The stored score already includes this battle, so taking away the gain gives the old
        // score. For example, 1200 with a gain of 50 shows 1150, and preGrade is computed from
        // 1150.
        var oldScore = ArenaMgr.Instance.playerArenaInfo.score - _addScore;
        preGrade = ArenaMgr.GetArenaGrade((int)oldScore);
        curGrade = ArenaMgr.GetArenaGrade(ArenaMgr.Instance.playerArenaInfo.score);
        scoreValue.text = oldScore.ToString();
        nextScoreValue.text = ArenaMgr.GetArenaUpgradeScore(curGrade).ToString();

        // 大师改为不显示
        if (ArenaMgr.GetArenaUpgradeScore(curGrade) > 100000)
        {
	        nextContainer.alpha = 0;
        }
        else
        {
	        nextContainer.alpha = 1;
        }
        // The grade label shows the old grade until ChangeGradeUp switches it to the new one.
        lblGrade.text = ArenaMgr.ArenaGradeLabel[(int)preGrade];
        sptGrade.SetSprite(ArenaMgr.ArenaGradeIcon[(int)preGrade]);
        // The next-grade preview is capped at 10, so at grade 10 the preview shows grade 10 again.
        var nextGrade = Mathf.Min(curGrade+1, 10);
        lblNextGrade.text = ArenaMgr.ArenaGradeLabel[(int)nextGrade];
        sptNextGrade.SetSprite(ArenaMgr.ArenaGradeIcon[(int)nextGrade]);
        var tweener = uiPrefab.GetChildControl<TweenAlpha>("Container_OpenChest");
        // Added as one-shot, so the handler is removed after it fires and a later open adds it
        // afresh.
        EventDelegate.Add(tweener.onFinished, OnShowAdd, true);
        PlayAfterWinBG(tweener);
        // Win or loss here comes from comparing the winner's id with the player's own id, not from
        // result.
        if (ArenaCombatMgr.Instance.winnerCid == PlayerInforMgr.Instance.playerInfo.id)
        {
            UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
        }
        else
        {
            UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
        }
    }

    void OnShowAdd()
    {
        // Gold and score count up from 0. Only the score tween's finish carries the chain on into
        // CheckGradeUp.
        UIGrowthValue.Begin(deltaMoney, 0, rewardGold, 15, LabelType.Growth);
        var deltaTween = UIGrowthValue.Begin(deltaScore, 0, rewardScore, 6, LabelType.Growth);
        EventDelegate.Add(deltaTween.onFinished, CheckGradeUp, true);
    }

    void CheckGradeUp()
    {
        // On a grade change, the grade-change window plays first and ChangeGradeUp waits for that
        // window's close callback. Otherwise the chain goes on at once.
        if (preGrade != curGrade)
        {
            ChangeGradeWindow.instance.BeginGradeChange(preGrade, curGrade);
            
            EventDelegate.Add(ChangeGradeWindow.instance.OnCloseCallBack, ChangeGradeUp);
        }
        else
        {
            ChangeGradeUp();
        }
    }

    void ChangeGradeUp()
    {
        // Starts the chest-point animation, whose callback opens the guess-chest window with the
        // arena chest once the third toggle lights. It also switches the grade label and icon to
        // the new grade.
        Launch.Coroutine(ShowChestPoint(() =>
        {
            GuessChestWindow.instance.OpenGuessChest(ArenaChestsMgr.Instance.arenaChest);
        }));
        lblGrade.text = ArenaMgr.ArenaGradeLabel[(int)curGrade];
        sptGrade.SetSprite(ArenaMgr.ArenaGradeIcon[(int)curGrade]);
    }

    public void OpenSkyArenaResultWindow(c2g.S_CommitTJArenaFightResult.data _data)
    {
        for (int i = 0, imax = windowTweens.Length; i != imax; i++)
        {
            if (windowTweens[i] != null)
            {
                windowTweens[i].ResetToBeginning();
                windowTweens[i].enabled = false;
            }
        }

        if (firstTween != null) firstTween.gameObject.BeginTween(true);
        HideAllTgeChest();
        // The sky arena shows the player's own name as attacker rather than the combat manager's
        // attacker.
        attackName.text = PlayerInforMgr.Instance.playerInfo.name;
        defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;
        skyArenaAddGold.text = string.Empty;
        // rewardGold and gcScore come from the server reply. BeginSkyArenaAddGold reads rewardGold
        // after the chest container fades in.
        rewardGold = _data.gold;
        gcScore = _data.gcScore;
        InitChestPoint();
        var tweener = uiPrefab.GetChildControl<TweenAlpha>("Container_OpenChest");
        EventDelegate.Add(tweener.onFinished, BeginSkyArenaAddGold, true);
        PlayAfterWinBG(tweener);
        // Results other than win and lose play neither an effect nor a sound.
        if (SkyArenaMgr.Instance.result == core.ProtoEnum.TJArenaFightResult.tj_arena_pk_player_win)
        {
            UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
        }
        else if(SkyArenaMgr.Instance.result == core.ProtoEnum.TJArenaFightResult.tj_arena_pk_player_lose)
        {
            UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
        }
        HideAll();
        foreach (var gameObj in skyArenaGo)
        {
            gameObj.SetActive(true);
        }
        chestContainer.gameObject.SetActive(true);

        DoOpen();
    }

    void BeginSkyArenaAddGold()
    {
        // The gold count and the chest-point animation start together, and the coroutine's
        // callback opens the sky arena chest.
        UIGrowthValue.Begin(skyArenaAddGold, 0, rewardGold, 15, LabelType.Growth);
        Launch.Coroutine(ShowChestPoint(() =>
        {
            GuessChestWindow.instance.OpenGuessChest(ArenaChestsMgr.Instance.skyArenaChest);
        }));
    }

    public void OpenAttackTDResultWindow(bool win, List<UniformItem.data> prize)
    {
        for (int i = 0, imax = windowTweens.Length; i != imax; i++)
        {
            if (windowTweens[i] != null)
            {
                windowTweens[i].ResetToBeginning();
                windowTweens[i].enabled = false;
            }
        }
        if (firstTween != null) firstTween.gameObject.BeginTween(true);
        // This mode has no chest points, so the chest container stays hidden.
        chestContainer.gameObject.SetActive(false);
        HideAll();
        attackName.text = PlayerInforMgr.Instance.playerInfo.name;
        // The defender shown is the owner of the reserved challenge mine from the guild manager.
        defenderName.text = GuildTDMgr.Instance.GetChallengeMine(TDMapViewType.ChallengeReserve).ownerInfo.name;
        if (win)
        {
            UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
            tdWinGrid.gameObject.SetActive(true);
            tdLost.gameObject.SetActive(false);

            // Old prize items are destroyed before the new ones are added, so a reopened window
            // doesn't keep the last battle's prizes.
            var children = tdWinGrid.children;
            for (var i = 0; i < children.Count; i++)
            {
                var temp = children[i];
                temp.gameObject.Destroy();
            }
            for (int i = 0; i < prize.Count; i++)
            {
                // Each prize becomes a bag item cloned from the shared item prefab, showing the
                // referenced item with its count and tooltip.
                var item = NGUITools.AddChild(tdWinGrid.gameObject, CommonControlMgr.Instance.PrefabItem);
                var bag = new BagItemGroup();
                bag.InitGroup(item);
                bag.SetData(new RewardStruct(RefUniformItem.GetRef(prize[i].itemID), prize[i].count), false);
                bag.UseItemTips(UIWidget.Pivot.Top);
                // Setting this flag asks the grid to lay its children out again on its next
                // update.
                tdWinGrid.repositionNow = true;
            }
        }
        else
        {
            UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
            tdWinGrid.gameObject.SetActive(false);
            tdLost.gameObject.SetActive(true);
        }
        DoOpen();
    }

    public void OpenGuildBattlePvp(bool isWin, List<PrizeItem.data> prizeList, int _activity)
    {
        for (int i = 0, imax = windowTweens.Length; i != imax; i++)
        {
            if (windowTweens[i] != null)
            {
                windowTweens[i].ResetToBeginning();
                windowTweens[i].enabled = false;
            }
        }

        if (firstTween != null) firstTween.gameObject.BeginTween(true);
        int count = 0;
        // Adds up the number of every prize entry whose uniformId is 13 into the donation label.
        // Other prizes aren't shown here.
        for (int i = 0; i < prizeList.Count; i++)
        {
            var tempData = prizeList[i];
            if (tempData.uniformId == 13)
            {
                count += tempData.number;
            }
        }
        attackName.text = ArenaCombatMgr.Instance.attackInfo.name;
        defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;
        lblDonate.text = count.ToString();
		lblActivity.text = _activity.ToString();
        // This mode plays no panel fade or count-up, so the labels are final as soon as they are
        // set.
        HideAll();
        foreach (var gameObj in guildPvpGo)
        {
            gameObj.SetActive(true);
        }

        if (isWin)
        {
            UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
        }
        else
        {
            UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
        }
        DoOpen();
    }

    public void OpenTournament(int _gcScore)
    {
        for (int i = 0, imax = windowTweens.Length; i != imax; i++)
        {
            if (windowTweens[i] != null)
            {
                windowTweens[i].ResetToBeginning();
                windowTweens[i].enabled = false;
            }
        }
        HideAllTgeChest();
        if (firstTween != null) firstTween.gameObject.BeginTween(true);
        gcScore = _gcScore;
        InitChestPoint();
        // The tournament shows chest points. BeginTournament starts them once the chest container
        // has faded in.
        chestContainer.gameObject.SetActive(true);
        var tweener = uiPrefab.GetChildControl<TweenAlpha>("Container_OpenChest");
        EventDelegate.Add(tweener.onFinished, BeginTournament, true);
        PlayAfterWinBG(tweener);
        HideAll();
        foreach (var gameObj in tournamentGo)
        {
            gameObj.SetActive(true);
        }

        attackName.text = ArenaCombatMgr.Instance.attackInfo.name;
        defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;
        // A win needs both the winner's character id and server id to match the player and the
        // selected server. A matching id from another server shows the fail effect.
        if (ArenaCombatMgr.Instance.winnerCid == PlayerInforMgr.Instance.playerInfo.id && ArenaCombatMgr.Instance.winnerServerId == LoginMgr.Instance.selectServer)
        {
            UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
        }
        else
        {
            UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
        }
        DoOpen();
    }

    void BeginTournament()
    {
        // After the chest points run, the callback opens the guess-chest window with the
        // championship chest.
        Launch.Coroutine(ShowChestPoint(() =>
        {
            GuessChestWindow.instance.OpenGuessChest(ArenaChestsMgr.Instance.championshipChest);
        }));
    }
	public void OpenHonorArena(int _gcScore, int _preRank, int _nowRank, int _prize, int _arenaScore)
	{
		for (int i = 0, imax = windowTweens.Length; i != imax; i++)
		{
			if (windowTweens[i] != null)
			{
				windowTweens[i].ResetToBeginning();
				windowTweens[i].enabled = false;
			}
		}
		HideAllTgeChest();
		if (firstTween != null) firstTween.gameObject.BeginTween(true);
		// The honor arena counts chest points like the other arenas. BeginHonorArena starts them
		// after the chest container fade.
		gcScore = _gcScore;
		InitChestPoint();
		chestContainer.gameObject.SetActive(true);
		var tweener = uiPrefab.GetChildControl<TweenAlpha>("Container_OpenChest");
		EventDelegate.Add(tweener.onFinished, BeginHonorArena, true);
		PlayAfterWinBG(tweener);
		HideAll();
		foreach (var gameObj in honorGo)
		{
			gameObj.SetActive(true);
		}
	
		attackName.text = ArenaCombatMgr.Instance.attackInfo.name;
		defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;
		// Rank labels are formatted by GeneralDefine, so the rank before and after the battle
		// follow its format.
		lblPreRank.text = GeneralDefine.GetRankString(_preRank);
		lblNowRank.text = GeneralDefine.GetRankString(_nowRank);
	    lblReward.text = _prize.ToString();
		// Both final-stage panels get the same score gain and current final score, because which
		// panel is seen is decided only below.
		lblHonorFinalWinAdd.text = _arenaScore.ToString();
		lblHonorFinalWinNow.text = HonorArenaMgr.Instance.GetFinalScore().ToString();
	    lblHonorFinalLoseAdd.text = _arenaScore.ToString();
	    lblHonorFinalLoseNow.text = HonorArenaMgr.Instance.GetFinalScore().ToString();
        // The switch reads result through the singleton instance. A 0 turns on the normal or final
        // win panel according to isFinalState, and 1 and 2 turn on the matching lose panel,
        // differing only in the effect name. Any other value leaves all four panels active from
        // the loop above.
        switch (ArenaResultWindow.instance.result)
	    {
	        case 0:
	            UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
	            SoundManager.instance.PlaySound("ui_fight_win");
				honorWinGo.SetActive(!HonorArenaMgr.Instance.isFinalState);
				honorFinalWinGo.SetActive(HonorArenaMgr.Instance.isFinalState);
				honorLostGo.SetActive(false);
				honorFinalLostGo.SetActive(false);
                break;
	        case 1:
	            UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
	            SoundManager.instance.PlaySound("ui_fight_lose");
				honorWinGo.SetActive(false);
				honorFinalWinGo.SetActive(false);
				honorLostGo.SetActive(!HonorArenaMgr.Instance.isFinalState);
				honorFinalLostGo.SetActive(HonorArenaMgr.Instance.isFinalState);
                break;
			case 2:
				UIWidgetEffect.BeginEffect(this, "UI_OverWindow", uiPrefab, true);
				SoundManager.instance.PlaySound("ui_fight_lose");
				honorWinGo.SetActive(false);
				honorFinalWinGo.SetActive(false);
				honorLostGo.SetActive(!HonorArenaMgr.Instance.isFinalState);
				honorFinalLostGo.SetActive(HonorArenaMgr.Instance.isFinalState);
                break;

	    }    
	    DoOpen();
	}

	void BeginHonorArena()
	{
		Launch.Coroutine(ShowChestPoint(() =>
		{
			// The callback opens the guess-chest window with the honor arena chest once the third
			// toggle lights.
			GuessChestWindow.instance.OpenGuessChest(ArenaChestsMgr.Instance.honorArenaChest);
		}));
	}

	public void OpenLadderResult(bool _win, c2g.S_LadderArena_CommitRoundResult.data _data)
	{
		for (int i = 0, imax = windowTweens.Length; i != imax; i++)
		{
			if (windowTweens[i] != null)
			{
				windowTweens[i].ResetToBeginning();
				windowTweens[i].enabled = false;
			}
		}
		HideAllTgeChest();
		if (firstTween != null) firstTween.gameObject.BeginTween(true);
		HideAll();
		chestContainer.gameObject.SetActive(false);
		foreach (var gameObj in ladderGo)
		{
			gameObj.SetActive(true);
		}

		ladderResult = _data;
        // Below a progressBefore of 250000 the old rank is replaced by the new one, so the rank
        // change counts to zero and its arrow shows green.
        if (ladderResult.progressBefore < 250000)
        {
            ladderResult.rankBefore = ladderResult.rankNow;
        }

        if (failTip != null)
        {
            // The fail tip shows only for a loss with progressBefore below 150000. The null check
            // lets the prefab omit that label.
            failTip.gameObject.SetActive(ladderResult.progressBefore < 150000 && !_win);
        }

		playEffect = false;	// 允许显示
		// PlayForward followed by ResetToBeginning puts both container fades at their start
		// values. CheckLadderResultShow then plays one forward and the other in reverse.
		containerGrade.PlayForward();
		containerGrade.ResetToBeginning();
		containerLegend.PlayForward();
		containerLegend.ResetToBeginning();

		// Zeroed fractions make the first CheckLadderResultShow draw the state before the battle.
		prePercentGrade = 0;
		percentGrade = 0;
		percentLegend = 0;
		attackName.text = ArenaCombatMgr.Instance.attackInfo.name;
		defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;
		CheckLadderResultShow();

		var tweener = uiPrefab.GetChildControl<TweenAlpha>("TeamArena");
		// Added without the one-shot flag. OnClose removes the per-frame handler that BeginUpdate
		// installs.
		EventDelegate.Add(tweener.onFinished, BeginUpdate);
		PlayAfterWinBG(tweener);

		if (_win)
		{
			UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
		}
		else
		{
			UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
		}

        DoOpen();
	}

	void BeginUpdate()
	{
		// From now on UpdateLadderGrade runs on every window manager update until OnClose removes
		// it.
		EventDelegate.Add(WindowManager.Instance.onUpdate, UpdateLadderGrade);
	}

	void UpdateLadderGrade()
	{
		// Pauses the animation while the grade-change window is shown. Its close callback clears
		// the flag and animation resumes from the same fractions.
		if (playEffect)
			return;

		// Adding deltaTime times 0.6666 takes about 1.5 seconds to go from 0 to 1. Once a fraction
		// reaches 1 it stops, and CheckLadderResultShow is no longer called.
		if (addLegend)
		{
			if (percentLegend < 1)
			{
				percentLegend += RealTime.deltaTime * 0.6666f;
				percentLegend = Mathf.Clamp01(percentLegend);
				CheckLadderResultShow();
			}
		}
		else
		{
			if (percentGrade < 1)
			{
				percentGrade += RealTime.deltaTime * 0.6666f;
				percentGrade = Mathf.Clamp01(percentGrade);
				CheckLadderResultShow();
				// The copy is made after drawing, so on the next frame CheckLadderResultShow
				// compares this frame's level with the new one.
				prePercentGrade = percentGrade;
			}
		}


	}

	void CheckLadderResultShow()
	{
		// Progress is interpolated between the before and now values. Every 10000 of progress is
		// one level, counting from 1.
		var tmpProgress = Mathf.Lerp(ladderResult.progressBefore, ladderResult.progressNow, prePercentGrade);
		var progress = Mathf.Lerp(ladderResult.progressBefore, ladderResult.progressNow, percentGrade);
		// Example: progressBefore 18000 and progressNow 21000. At prePercentGrade 0.5 the progress
		// is 19500, which is level 2. At percentGrade 0.7 it is 20100, which is level 3, so a
		// grade change is shown.
		var preLevel = (int)tmpProgress / 10000 + 1;
		var currentLevel = (int)progress / 10000 + 1;
		var ladderLevelData = RefLadderGrade.GetLadderGrade(currentLevel);
        
		if (preLevel != currentLevel)
		{
            // playEffect 防止递归调用
			playEffect = true;
			ChangeLadderGradeWindow.instance.BeginGradeChange(preLevel, currentLevel);
		    EventDelegate.Add(ChangeLadderGradeWindow.instance.OnCloseCallBack, () => { playEffect = false; });
		}

        // Reaching a level equal to or above the number of grades switches to the legend panel.
        // The grade bar then fades out and UpdateLadderGrade moves on to percentLegend.
        if (ladderLevelData.LadderLevel >= RefLadderGrade.ladderGrade.Count)
        {
			addLegend = true;
	        containerGrade.PlayReverse();
	        containerLegend.PlayForward();
        }
        else
		{
			addLegend = false;
			containerGrade.PlayForward();
			containerLegend.PlayReverse();
		}
	    // Progress within the current level. For example, 23456 at LadderLevel 3 gives 23456 -
	    // 20000 = 3456, a fill of 0.3456, shown as 34.56%.
	    var curLevelProgress = (int)progress - (ladderLevelData.LadderLevel -1) * 10000;


        ladderGrade.text = ladderLevelData.GetName();
        gradeIcon.SetSprite(ladderLevelData.Icon);
        // The grade texture is taken from the grade's material. If that material fails to load,
        // the texture from an earlier draw stays.
        var mat = LocalAssetMgr.Instance.Load_UIAsset<Material>(ladderLevelData.Material + ".mat");
        if (mat != null)
        {
            gradeTex.mainTexture = mat.mainTexture;
        }
		sptProgress.fillAmount = curLevelProgress / 10000.0f;
		lblProgress.text = string.Format("{0:P2}", sptProgress.fillAmount);
		ladderScore.text = ladderResult.scoreNow.ToString();
		var checkScoreAdd = ladderResult.scoreNow - ladderResult.scoreBefore;
		var colorScore = checkScoreAdd >= 0;
		// The score arrow is green and flipped vertically when the score rose or stayed the same,
		// and red and flipped horizontally when it fell.
		scoreArrow.color = colorScore ? Color.green : Color.red;
		scoreArrow.flip = colorScore ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Horizontally;
		// Using the larger of the two fractions keeps the score change counting during either the
		// grade phase or the legend phase. For example, a change of 40 at fraction 0.5 shows 20.
		var curScore = (int) Mathf.Lerp(0, Mathf.Abs(ladderResult.scoreNow - ladderResult.scoreBefore), Mathf.Max(percentLegend, percentGrade));
		chgLadderScore.text = curScore.ToString();
		// winRate is scaled by 10000. For example, 5234 becomes 0.5234 and shows as a whole
		// percent.
		winRate.text = string.Format("{0:P0}", ladderResult.winRate/10000.0f);
		// A rank of zero or below shows the localized out-of-rank text instead of a number.
		legendRank.text = ladderResult.rankNow <= 0 ? GameMessage.GetLang("Rank_OutRan") : ladderResult.rankNow.ToString();
		var checkRackAdd = ladderResult.rankNow - ladderResult.rankBefore;
		// The rank arrow is green when the rank number stayed the same or went down, and red when
		// it went up.
		var colorRank = checkRackAdd <=0 ;
		rankArrow.color = colorRank ? Color.green : Color.red ;
		rankArrow.flip = colorRank ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Horizontally ;
		// The rank change counts only with percentLegend, so it stays 0 while the grade bar
		// animates.
		var curRank = (int) Mathf.Lerp(0, Mathf.Abs(ladderResult.rankNow - ladderResult.rankBefore), percentLegend);
		chgRank.text = curRank.ToString();
	}
    public void OpenGuildFinalPvp(bool isWin, List<PrizeItem.data> prizeList,int _killCount,int _preScore,int _nowScore)
	{
		for (int i = 0, imax = windowTweens.Length; i != imax; i++)
		{
			if (windowTweens[i] != null)
			{
				windowTweens[i].ResetToBeginning();
				windowTweens[i].enabled = false;
			}
		}
		if (firstTween != null) firstTween.gameObject.BeginTween(true);
        HideAll();
		chestContainer.gameObject.SetActive(false);
        foreach (var gameObj in guildFinalGo)
        {
            gameObj.SetActive(true);
        }
		// As in the guild battle view, only prize entries with uniformId 13 are added into the
		// donation label.
		int count = 0;
		for (int i = 0; i < prizeList.Count; i++)
		{
			var tempData = prizeList[i];
			if (tempData.uniformId == 13)
			{
				count += tempData.number;
			}
		}
        attackName.text = PlayerInforMgr.Instance.playerInfo.name;
        defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;

		nowScore.text =_nowScore.ToString();
		// The score change counts from 0 to nowScore minus preScore once the panel fades in. For
		// example, 300 to 420 counts to 120.
		chgScore.text ="0";
		var score = uiPrefab.GetChildControl<TweenAlpha>("Container_WarPvp");
		EventDelegate.Add(score.onFinished, () =>
		{
			UIGrowthValue.Begin(chgScore, 0, _nowScore- _preScore, 15, LabelType.Growth);
		}, true);
		PlayAfterWinBG(score);
		// The kill count and donation are written straight away, without a count-up.
		killNum.text =_killCount.ToString();
		chgDonate.text = count.ToString();
        if (isWin)
        {
            UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
        }
        else
        {
            UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
        }
        DoOpen();
    }


	public void OpenBarrierArena(int score)
	{
		for (int i = 0, imax = windowTweens.Length; i != imax; i++)
		{
			if (windowTweens[i] != null)
			{
				windowTweens[i].ResetToBeginning();
				windowTweens[i].enabled = false;
			}
		}
		HideAllTgeChest();

		if (firstTween != null) firstTween.gameObject.BeginTween(true);
		// rewardScore is kept for BeginBarrierArenaAddReward, which counts the reward label up
		// once the chosen panel has faded in.
		rewardScore = score;
		gcScore = 0;
		InitChestPoint();
		attackName.text = ArenaCombatMgr.Instance.attackInfo.name;
		defenderName.text = ArenaCombatMgr.Instance.defenderInfo.name;
	    lblBarrierReward.text = score.ToString();
		HideAll();
		// The barrier arena hides the chest container even though InitChestPoint has run with
		// gcScore 0.
		chestContainer.gameObject.SetActive(false);
		var isSelfWin = ArenaCombatMgr.Instance.winnerCid == PlayerInforMgr.Instance.playerInfo.id;
		// The panel is chosen by winner id. Its fade finish starts the reward count, and the
		// reward label lives on the win panel.
		var tweeners = isSelfWin ? uiPrefab.GetChildControl<TweenAlpha>("RichRisk_Win") : uiPrefab.GetChildControl<TweenAlpha>("RichRisk_Lose");
		EventDelegate.Add(tweeners.onFinished, BeginBarrierArenaAddReward, true);
		PlayAfterWinBG(tweeners);
		if (isSelfWin)
		{
			barrierWinGo.SetActive(true);
			UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
			SoundManager.instance.PlaySound("ui_fight_win");
		}
		else
		{
			barrierLostGo.SetActive(true);
			UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
			SoundManager.instance.PlaySound("ui_fight_lose");
		}
		DoOpen();
	}

	public void OpenBalanceArena(core.ProtoEnum.FightResult _result, int _coin, int _score, BalanceOpponentType _type, int _curScore)
    {
        for (int i = 0, imax = windowTweens.Length; i != imax; i++)
		{
			if (windowTweens[i] != null)
			{
				windowTweens[i].ResetToBeginning();
				windowTweens[i].enabled = false;
			}
		}
		HideAllTgeChest();

		if (firstTween != null) firstTween.gameObject.BeginTween(true);
		rewardScore = _score;
	    // The score change panel shows only against a high-score opponent. The rest of the balance
	    // group is turned on below.
	    balanceScoreGo.gameObject.SetActive(_type==BalanceOpponentType.HighScore);
		rewardGold = _coin;
		// The reward and after labels start at 0 and count up in BeginBalanceArenaAddReward. The
		// current label shows _curScore straight away.
		lblBalanceAreanReward.text = "0";
		lblBalanceAreanAfterCoin.text = "0";
		lblBalanceAreanCurrentCoin.text = _curScore.ToString();
		gcScore = 0;
		InitChestPoint();
		attackName.text = BalanceArenaMgr.Instance.myInfo.name;
		defenderName.text = BalanceArenaMgr.Instance.enemyInfo.name;
		HideAll();
		chestContainer.gameObject.SetActive(true);

		foreach (var gameObj in balanceArenaGo)
		{
			gameObj.SetActive(true);
		}
		

	    // Win or loss here comes from the fight result enum passed in, not from winner ids.
	    var isSelfWin = core.ProtoEnum.FightResult.Win == _result;
		var tweeners = uiPrefab.GetChildControl<TweenAlpha>("BalanceArena");

		EventDelegate.Add(tweeners.onFinished, BeginBalanceArenaAddReward, true);
		PlayAfterWinBG(tweeners);
		if (isSelfWin)
		{
			UIWidgetEffect.BeginEffect(this, "UI_WinWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_win");
		}
		else
        {
			UIWidgetEffect.BeginEffect(this, "UI_FailWindow", uiPrefab, true);
            SoundManager.instance.PlaySound("ui_fight_lose");
		}
		DoOpen();
	}

    /// <summary>The mode's part fades in after the win background, and its handlers count on.</summary>
    void PlayAfterWinBG(UITweener _tween)
    {
        // Added as one-shot, so each open chains its panel afresh after firstTween has been
        // restarted.
        EventDelegate.Add(firstTween.onFinished, _tween.PlayForward, true);
    }

    public void Opentest()
    {
        var tweeners = uiPrefab.GetChildControl<TweenAlpha>("BalanceArena");
        tweeners.Play(true);
    }
	void BeginBarrierArenaAddReward()
    {
        // Counts the barrier reward up from 0 to the score stored by OpenBarrierArena.
        UIGrowthValue.Begin(lblBarrierReward, 0, rewardScore, 15, LabelType.Growth);
    }

	void BeginBalanceArenaAddReward()
    {
		// Requests draw-card info from the manager, then counts the reward up to rewardGold and
		// the after label up to rewardScore.
		BalanceArenaMgr.Instance.OnC2117_Balance_DrawCardInfo();
		UIGrowthValue.Begin(lblBalanceAreanReward, 0, rewardGold, 15, LabelType.Growth);
		var tween = UIGrowthValue.Begin(lblBalanceAreanAfterCoin, 0, rewardScore, 6, LabelType.Growth);
	    // With no score change, the reward window opens after a 0.5 second named timer, and the
	    // callback stops that timer so it runs once. Otherwise the window opens when the
	    // after-label count finishes.
	    if (rewardScore == 0)
	    {

	       
	        TimerCallBack.StartTimer("balanceRevengeTime", 0.5F, () =>
	        {
			    TimerCallBack.StopTimer("balanceRevengeTime");
	            BalanceArenaRewardWindow.instance.OnTryOpen();

	        });
	        
	    }
	    else
	    {
	        EventDelegate.Add(tween.onFinished, BalanceArenaRewardWindow.instance.OnTryOpen);
		}
    }

    IEnumerator ShowChestPoint(Action _callBack)
    {
        // Lights one toggle every 0.3 seconds from startCount up to gcScore. For example,
        // startCount 1 and gcScore 4 light toggles 1 and 2, fire the chest callback as the count
        // reaches 3, then clear all toggles and light toggle 0.
        var curCount = startCount;
        while (gcScore > curCount)
        {
            // Stops if the window closed mid-animation. In that case the button row isn't faded
            // in.
            if (!hasOpen)
                yield break;
            yield return new WaitForSeconds(0.3f);
            // The index wraps over the three toggles, and returning to 0 clears them so a new
            // round of points starts empty.
            var curIndex = curCount%tgeChest.Length;
            if (curIndex == 0)
            {
                HideAllTgeChest();
            }
            tgeChest[curIndex].value = true;
            curCount++;
            // Only the step where the count becomes exactly 3 plays the effects and calls the
            // callback, after a 0.2 second pause.
            if(curCount == tgeChest.Length)
            {
                UINormalEffect.BeginEffect(this, "UI_SkyArena_PrgMove2", tgeChest[0].gameObject, 0, 0, true);
                UINormalEffect.BeginEffect(this, "UI_SkyArena_PrgMove2", tgeChest[1].gameObject, 0, 0, true);
                UINormalEffect.BeginEffect(this, "UI_SkyArena_PrgMove2", tgeChest[2].gameObject, 0, 0, true);
                yield return new WaitForSeconds(0.2f);
                if (_callBack != null)
                    _callBack();
            }
        }
		// The buttons fade in once all points are lit, or straight away when gcScore is not above
		// startCount.
		btnTween.PlayForward();
	    

    }

    void HideAll()
    {
        // Every mode group is turned off. Each Open relies on this before it turns its own group
        // on.
        foreach (var obj in tdGo)
        {
            obj.SetActive(false);
        }
		foreach (var obj in arenaGo)
		{
			obj.SetActive(false);
		}
        foreach(var obj in friendArenaGo)
        {
            obj.SetActive(false);
        }
		foreach(var obj in skyArenaGo)
		{
			obj.SetActive(false);
		}
        foreach(var obj in guildPvpGo)
        {
            obj.SetActive(false);
        }
		foreach (var obj in tournamentGo)
		{
			obj.SetActive(false);
		}
		foreach (var obj in ladderGo)
		{
			obj.SetActive(false);
		}
		for (int i = 0; i < honorGo.Count; i++)
		{
			honorGo[i].SetActive(false);
		}
		foreach (var obj in guildFinalGo)
		{
			obj.SetActive(false);
		}
		foreach (var obj in barrierArenaGo)
		{
			obj.SetActive(false);
		}

		foreach (var obj in balanceArenaGo)
		{
			obj.SetActive(false);
		}
		// The ladder give-up flag hides the three buttons and makes a tap on the lower background
		// close the window. Otherwise that close handler is removed. The flag is cleared here, so
		// it affects one opening only.
		damageButton.gameObject.SetActive(!LadderArenaMgr.Instance.giveUp);
		continueFight.gameObject.SetActive(!LadderArenaMgr.Instance.giveUp);
		returnCity.gameObject.SetActive(!LadderArenaMgr.Instance.giveUp);
		if (LadderArenaMgr.Instance.giveUp)
			EventDelegate.Add(btnClose.onClick, DoClose);
		else
			EventDelegate.Remove(btnClose.onClick, DoClose);
		LadderArenaMgr.Instance.giveUp = false;
    }
}
