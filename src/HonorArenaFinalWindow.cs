/*
 * Shows the honor arena final screen: the player's rank, record and score, the defense team, and a
 * list of opponents. OnInitUIControlLogic finds the widgets and sets the fixed unlock texts once.
 * OnPreOpen registers three network handlers, and OnPreClose removes the same ones. OnOpen sends
 * requests chosen by arena type, asks for either team that is not yet loaded, and draws at once
 * from whatever the managers hold. Each response re-runs the refresh methods, which read manager
 * state rather than the packet. Team card views are created lazily per slot, and opponent rows are
 * reused and hidden rather than destroyed.
 */
using UnityEngine;

public class HonorArenaFinalWindow : BaseWindowWrapper<HonorArenaFinalWindow>
{
    public HonorArenaFinalWindow()
    {
    }

    //场景上的按钮
    private UIButton btnShop;
    private UIButton btnRecord;
    private UIButton btnRank;
    private UIButton btnRule;
    private UIButton btnReward;

    //玩家信息
    private UIPlayerGroup playerGroup = new UIPlayerGroup();
    private GameObject prefab;
    private UIPanel panel;
    private UITable table;
    private UIScrollView scorllView;
    private UILabel lblRank;
    private UILabel lblScore;
    private UILabel lblWinNum;
    private UILabel lblLoseNum;
    private UILabel lblDrawNum;

    //我的阵容
    private UILabel lblBattlePower;
    private UIButton btnChangeTeam;
    /// <summary>
    /// RefreshTeam indexes these arrays by the team's record lists, so those lists are expected to
    /// hold at most four battle and three reserve entries.
    /// </summary>
    private Transform[] battlePosition = new Transform[4];
    private UITeamCardGroup[] battleListView = new UITeamCardGroup[4];
    private UILabelEx[] unlockBattle = new UILabelEx[4];
    private Transform[] reservePosition = new Transform[3];
    private UITeamCardGroup[] reserveListView = new UITeamCardGroup[3];
    private UILabelEx[] unlockReserve = new UILabelEx[3];

    /// <summary>
    /// Rows are kept across refreshes; spare rows are hidden instead of destroyed.
    /// </summary>
    private System.Collections.Generic.List<HonorFinalRankProxy> rankProxyList = new System.Collections.Generic.List<HonorFinalRankProxy>();

    protected override void OnInitUIControlLogic()
    {
        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Container_PlayerInfo/Prefab_PlayerGroup").gameObject);
        lblRank = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Ranking");
        lblScore = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Score");
        lblWinNum = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_WinNum");
        lblLoseNum = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_LoseNum");
        lblDrawNum = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_DrawNum");

        btnRecord = uiPrefab.GetChildControl<UIButton>("Btn_Record");
        btnRank = uiPrefab.GetChildControl<UIButton>("Btn_Rank");
        btnShop = uiPrefab.GetChildControl<UIButton>("Btn_Shop");
        btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        btnReward = uiPrefab.GetChildControl<UIButton>("Btn_Viewreward");
        btnChangeTeam = uiPrefab.GetChildControl<UIButton>("Container_Team/Btn_Exange");

        prefab = uiPrefab.GetChildControl<Transform>("UISv_Player/Prefab_Player").gameObject;
        panel = uiPrefab.GetChildControl<UIPanel>("UISv_Player/Panel");
        // The panel and the scroll view come from the same "UISv_Player/Panel" object.
        scorllView = uiPrefab.GetChildControl<UIScrollView>("UISv_Player/Panel");
        table = uiPrefab.GetChildControl<UITable>("UISv_Player/Panel/UIGrid");
        // Alphabetic sorting orders rows by GameObject name, so row order follows the names given
        // by AddChild.
        table.sorting = UITable.Sorting.Alphabetic;

        lblBattlePower = uiPrefab.GetChildControl<UILabel>("Container_Team/Lbl_Power");
        for (int i = 0; i < 4; i++)
        {
            // Slot names are 1-based, while the arrays are 0-based.
            string name = string.Format("Container_Team/Spt_TeamMember{0}", i + 1);
            battlePosition[i] = uiPrefab.GetChildControl<Transform>(name);
            name = string.Format("Container_Team/Spt_TeamMember{0}/Lbl_OpenLevel", i + 1);
            unlockBattle[i] = uiPrefab.GetChildControl<UILabelEx>(name);
            // The unlock text is set once here; RefreshTeam only toggles its visibility.
            unlockBattle[i].text = GameMessage.GetLang("OpenPositionLevel", RefTeamexp.GetOpenBattleLevel(i + 1));
        }

        for (int i = 0; i < 3; i++)
        {
            string name = string.Format("Container_Team/Spt_ReserveMember{0}", i + 1);
            reservePosition[i] = uiPrefab.GetChildControl<Transform>(name);
            name = string.Format("Container_Team/Spt_ReserveMember{0}/Lbl_OpenLevel", i + 1);
            unlockReserve[i] = uiPrefab.GetChildControl<UILabelEx>(name);
            unlockReserve[i].text = GameMessage.GetLang("OpenPositionLevel", RefTeamexp.GetOpenLittleFriendLevel(i + 1));
        }

        EventDelegate.Set(btnRecord.onClick, OnRecordClick);
        EventDelegate.Set(btnShop.onClick, OnShopClick);
        EventDelegate.Set(btnRank.onClick, OnRankClick);
        EventDelegate.Set(btnRule.onClick, OnRuleClick);
        EventDelegate.Set(btnReward.onClick, OnRewardClick);
        EventDelegate.Set(btnChangeTeam.onClick, OnChangeTeamClick);

        subUIPanels.Add(panel);
    }
    public void InitOpenEvent()
    {
        // This one-shot callback resets the scroll position after the next reposition and then
        // removes itself, so later repositions keep the user's scroll.
        table.onReposition = delegate()
        {
            scorllView.ResetPosition();
            table.onReposition = null;
        };
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // Each numeric pair identifies a message and must match the pair passed to
        // UnregisterHandler in OnPreClose.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 6, GetGloryArenaPlayerInfo, false);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 8, OnGetCardTeam, false);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(25, 33, S1921_LowGloryArena_GetPlayerInfo, false);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 6, GetGloryArenaPlayerInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 8, OnGetCardTeam);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(25, 33, S1921_LowGloryArena_GetPlayerInfo);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.HonorArenaInvest);

        // Only the final and low arena types send a player-info request; any other type still
        // refreshes from cached data.
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == ArenaType.FinalArena)
        {
            Singleton<HonorArenaMgr>.Instance.SendGetGloryArenaPlayerInfo();
        }
        else if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == ArenaType.LowArena)
        {
            Singleton<HonorArenaMgr>.Instance.Send_C1921_LowGloryArena_GetPlayerInfo();
        }
        


        Singleton<HonorArenaMgr>.Instance.SendQueryGloryArenaFightReviewList();
        // A null first battle record marks a team as not yet loaded, so only missing teams are
        // requested.
        if (PluginSingleton<CardTeamMgr>.Instance.honorAttackTeam.recordBattle[0] == null)
            PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(TeamType.HonorAttackTeam);

        if (PluginSingleton<CardTeamMgr>.Instance.honorDefenseTeam.recordBattle[0] == null)
            PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(TeamType.HONOR_DEFENSE);

        // The views draw immediately from cached data, and the handlers redraw them when responses
        // arrive.
        RefreshWindow();
        RefreshTeam();
        RefreshEnemyList();
    }

    private void RefreshWindow()
    {
        playerGroup.SetGroupValue(PluginSingleton<PlayerInforMgr>.Instance.playerInfo);
        // With no arena player info, only the rank label is cleared; the other labels keep their
        // previous text.
        if (Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo == null)
        {
            ClearWindow();
            return;
        }
        lblRank.text = string.Format(RefLanguage.GetLang("HonorAreanCurRank"), Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.rank);
        int winTimes = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.winTimes;
        int drawTimes = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.drawTimes;
        int lossTimes = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.lossTimes;
        lblWinNum.text = winTimes.ToString();
        lblLoseNum.text = lossTimes.ToString();
        lblDrawNum.text = drawTimes.ToString();

        // Score is wins × win score + draws × draw score + losses × lose score. For example, 3
        // wins, 1 draw and 2 losses with values 10, 5 and 1 give 30 + 5 + 2 = 37.
        lblScore.text = string.Format(RefLanguage.GetLang("$LimitDivination_ScoreNow"), winTimes * PluginSingleton<GeneralDefine>.Instance.GloryArena_FinalWinScore +
                              drawTimes * PluginSingleton<GeneralDefine>.Instance.GloryArena_FinalDrawScore +
                              lossTimes * PluginSingleton<GeneralDefine>.Instance.GloryArena_FinalLoseScore);

    }

    private void ClearWindow()
    {
        lblRank.text = string.Empty;
    }

    private void OnRecordClick()
    {
        BaseWindowWrapper<HonorArenaRecordWindow>.instance.DoOpen();
    }
    private void OnShopClick()
    {
        BaseWindowWrapper<ShopStaticWindow>.instance.OpenWindow(StoreType.Store_Honor);
    }
    private void OnRankClick()
    {
        BaseWindowWrapper<HonorArenaRankWindow>.instance.OpenWnd(Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType);
    }
    private void OnRuleClick()
    {
        BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.HonorArena);
    }
    private void OnRewardClick()
    {
        BaseWindowWrapper<HonorRewardWindow>.instance.OpenWnd(Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType);
    }
    private void OnChangeTeamClick()
    {
        BaseWindowWrapper<CardTeamWindow>.instance.OpenTeamWindow(TeamType.HONOR_DEFENSE);
    }

    private void RefreshTeam()
    {
        // If the defense team is not loaded, nothing is drawn; OnGetCardTeam calls this again
        // after the team arrives.
        if (PluginSingleton<CardTeamMgr>.Instance.honorDefenseTeam.recordBattle[0] == null)
        {
            return;
        }
        CardTeamData data = PluginSingleton<CardTeamMgr>.Instance.GetTeam(TeamType.HONOR_DEFENSE);
        lblBattlePower.text = data.GetTeamPower().ToString();

        int nowBattle = PluginSingleton<PlayerInforMgr>.Instance.GetTotalBattleNumber();
        for (int i = 0; i < 4; i++)
        {
            // Slot i is locked when i ≥ the unlocked count. For example, with nowBattle = 2, slots
            // 0 and 1 are open and slots 2 and 3 show their unlock label.
            unlockBattle[i].gameObject.SetActive(i >= nowBattle);
        }
        int nowLittle = PluginSingleton<PlayerInforMgr>.Instance.GetTotalLittleFriend();
        for (int i = 0; i < 3; i++)
        {
            unlockReserve[i].gameObject.SetActive(i >= nowLittle);
        }

        // Slots beyond the record count keep whatever card they showed before.
        for (int i = 0; i < data.recordBattle.Count; i++)
        {
            CardInfo cardInfo = data.recordBattle[i];
            if (battleListView[i] == null)
            {
                battleListView[i] = new UITeamCardGroup();
                // A card view is created the first time its slot holds a record and is reused
                // afterward.
                battleListView[i].InitGroup(Singleton<CardPoolManager>.Instance.RequireCard(battlePosition[i].gameObject));
            }
            battleListView[i].SetCardGroupValue(cardInfo);
            battleListView[i].SetTeamType(TeamType.HONOR_DEFENSE);
        }
        for (int i = 0; i < data.recordReserve.Count; i++)
        {
            CardInfo cardInfo = data.recordReserve[i];
            if (reserveListView[i] == null)
            {
                reserveListView[i] = new UITeamCardGroup();
                reserveListView[i].InitGroup(Singleton<CardPoolManager>.Instance.RequireCard(reservePosition[i].gameObject));
            }
            reserveListView[i].SetCardGroupValue(cardInfo);
            reserveListView[i].SetTeamType(TeamType.HONOR_DEFENSE);
        }
    }

    private void RefreshEnemyList()
    {
        if (Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo == null)
        {
            return;
        }
        System.Collections.Generic.List<ArenaOpponentInfo> enemyList = new System.Collections.Generic.List<ArenaOpponentInfo>();
        for (int i = 0; i < Singleton<HonorArenaMgr>.Instance.challengeList.Count; i++)
        {
            // The player's own entry is left out of the opponent list.
            if (Singleton<HonorArenaMgr>.Instance.challengeList[i].isSelf)
                continue;
            enemyList.Add(Singleton<HonorArenaMgr>.Instance.challengeList[i]);
        }
        for (int i = 0; i < enemyList.Count; i++)
        {
            HonorFinalRankProxy proxy = null;
            // The row list grows only when there are more opponents than existing rows.
            if (rankProxyList.Count <= i)
            {
                proxy = new HonorFinalRankProxy(NGUITools.AddChild(table.gameObject, prefab));
                rankProxyList.Add(proxy);
            }
            else
            {
                proxy = rankProxyList[i];
            }
            proxy.SetData(enemyList[i]);
        }
        // Rows past the current opponent count are hidden.
        for (int i = enemyList.Count; i < rankProxyList.Count; i++)
        {
            rankProxyList[i].Show(false);
        }
        // This schedules the table to lay out its rows again; a pending InitOpenEvent callback
        // then resets the scroll.
        table.repositionNow = true;
    }

    /// <summary>
    /// Both player-info responses run the same redraw.
    /// </summary>
    private void GetGloryArenaPlayerInfo(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshWindow();
        RefreshEnemyList();
    }

    private void S1921_LowGloryArena_GetPlayerInfo(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshWindow();
        RefreshEnemyList();
    }

    private void OnGetCardTeam(CrystalNetClient.NetworkPacket _msg)
    {
        // Attack and defense team responses share this handler, but RefreshTeam draws only the
        // defense team.
        RefreshTeam();
    }
}
