/*
 * Shows a tabbed balance-arena ranking window with five lists: this server's ranks, cross-server
 * ranks, hot cards, weekly ranking rewards and score-rise rewards. OpenRankWindow asks
 * BalanceArenaMgr for hot-card and rank data and then opens the window. While the window is open,
 * a handler for message 33/8 switches to the first tab and redraws it. Each tab toggle sets
 * CurShowType, whose setter hides every list, shows the chosen one and redraws it from
 * BalanceArenaMgr data or from reference tables. The rank and reward tabs reuse a growing pool of
 * rows cloned from template objects, while the hot-card tab uses four fixed groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

public class BalanceArenaRankWindow : BaseWindowWrapper<BalanceArenaRankWindow>
{
    #region 界面控件
    UIButton close;
    private UIToggle toggleCurServer;
    private UIToggle toggleAllServer;
    private UIToggle toggleHotCard;
    private UIToggle toggleWeekReward;
    private UIToggle toggleScoreReward;
    private GameObject serverRankGroup;
    private GameObject weekRewardRankGroup;
    private GameObject scoreRewardRankGroup;
    #endregion

    #region 数据
    /// <summary>
    /// Names the five tabs; each value keys the same entry in uiGroupList, uiShowList, uiPanelList
    /// and showGridList, so every dictionary must hold all five keys before a tab is switched.
    /// </summary>
    enum ShowType
    {
        curRank,
        serverRank,
        hotCard,
        weekReward,
        scoreReward,
    }
    /// <summary>
    /// Row groups per tab. curRank, serverRank, weekReward and scoreReward start empty and grow on
    /// demand, while hotCard holds four prebuilt groups filled by index.
    /// </summary>
    Dictionary<BalanceArenaRankWindow.ShowType, List<UIGroup>> uiGroupList = new Dictionary<ShowType, List<UIGroup>>();
    Dictionary<BalanceArenaRankWindow.ShowType, GameObject> uiShowList = new Dictionary<ShowType, GameObject>();
    Dictionary<BalanceArenaRankWindow.ShowType, UIPanel> uiPanelList = new Dictionary<ShowType, UIPanel>();
    /// <summary>
    /// Starts as serverRank, so selecting the all-server toggle before any other tab does not count
    /// as a change and draws nothing through the setter.
    /// </summary>
    private ShowType curShowType = ShowType.serverRank;
    Dictionary<BalanceArenaRankWindow.ShowType, UITable> showGridList = new Dictionary<ShowType, UITable>();

    ShowType CurShowType
    {
        get { return curShowType; }
        // Only a real change of tab redraws. OnChangeGruop runs before the field is updated, so it
        // works from its argument and never reads curShowType.
        set
        {
            if (curShowType != value)
            {
                OnChangeGruop(value);
                curShowType = value;
            }
        }
    }
   #endregion

    #region 父类方法
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        // The five toggles are matched to tabs by their order under Tge_Group, from Tge_1
        // (curRank) to Tge_5 (scoreReward).
        toggleCurServer = uiPrefab.GetChildControl<UIToggle>("Tge_Group/Tge_1");
        toggleAllServer = uiPrefab.GetChildControl<UIToggle>("Tge_Group/Tge_2");
        toggleHotCard = uiPrefab.GetChildControl<UIToggle>("Tge_Group/Tge_3");
        toggleWeekReward = uiPrefab.GetChildControl<UIToggle>("Tge_Group/Tge_4");
        toggleScoreReward = uiPrefab.GetChildControl<UIToggle>("Tge_Group/Tge_5");
        // For each tab, the panel, the UITable that lays out its rows and the scroll-view root
        // that is shown or hidden are stored under the same key.
        uiPanelList.Add(ShowType.curRank, uiPrefab.GetChildControl<UIPanel>("UISv_RankList/UIRankPanel"));
        showGridList.Add(ShowType.curRank,uiPrefab.GetChildControl<UITable>("UISv_RankList/UIRankPanel/Grid"));
        uiShowList.Add(ShowType.curRank, uiPrefab.GetChildControl<Transform>("UISv_RankList").gameObject);

        uiPanelList.Add(ShowType.serverRank, uiPrefab.GetChildControl<UIPanel>("UISv_ServerRankList/UIServerRankPanel"));
        showGridList.Add(ShowType.serverRank, uiPrefab.GetChildControl<UITable>("UISv_ServerRankList/UIServerRankPanel/Grid"));
        uiShowList.Add(ShowType.serverRank, uiPrefab.GetChildControl<Transform>("UISv_ServerRankList").gameObject);

        uiPanelList.Add(ShowType.hotCard, uiPrefab.GetChildControl<UIPanel>("UISv_HotRankList/UIHotPanel"));
        showGridList.Add(ShowType.hotCard, uiPrefab.GetChildControl<UITable>("UISv_HotRankList/UIHotPanel/Grid"));
        uiShowList.Add(ShowType.hotCard, uiPrefab.GetChildControl<Transform>("UISv_HotRankList").gameObject);

        uiPanelList.Add(ShowType.weekReward, uiPrefab.GetChildControl<UIPanel>("UISv_WeekRewardRankList/UIWeekRewardPanel"));
        showGridList.Add(ShowType.weekReward, uiPrefab.GetChildControl<UITable>("UISv_WeekRewardRankList/UIWeekRewardPanel/Grid"));
        uiShowList.Add(ShowType.weekReward, uiPrefab.GetChildControl<Transform>("UISv_WeekRewardRankList").gameObject);

        uiPanelList.Add(ShowType.scoreReward, uiPrefab.GetChildControl<UIPanel>("UISv_PointRewardRankList/UIPointRewardPanel"));
        showGridList.Add(ShowType.scoreReward, uiPrefab.GetChildControl<UITable>("UISv_PointRewardRankList/UIPointRewardPanel/Grid"));
        uiShowList.Add(ShowType.scoreReward, uiPrefab.GetChildControl<Transform>("UISv_PointRewardRankList").gameObject);

        // These three objects are templates that get cloned under a grid for each new row; they
        // are never filled themselves.
        serverRankGroup = uiPrefab.GetChildControl<Transform>("Group_Rank").gameObject;
        weekRewardRankGroup = uiPrefab.GetChildControl<Transform>("Gooup_WeekReward").gameObject;
        scoreRewardRankGroup = uiPrefab.GetChildControl<Transform>("Group_PointReward").gameObject;
        close = uiPrefab.GetChildControl<UIButton>("Btn_Out");
        // Each toggle handler acts only when its toggle turns on. The toggle that turns off in the
        // same change does nothing, so each switch redraws once.
        EventDelegate.Set(toggleCurServer.onChange,delegate() {
            if (toggleCurServer.value)
            {
                CurShowType = ShowType.curRank;
            }
        });

        EventDelegate.Set(toggleAllServer.onChange, delegate()
        {
            if (toggleAllServer.value)
            {
                CurShowType = ShowType.serverRank;
            }
        });

        EventDelegate.Set(toggleHotCard.onChange, delegate()
        {
            if (toggleHotCard.value)
            {
                CurShowType = ShowType.hotCard;
            }
        });

        EventDelegate.Set(toggleWeekReward.onChange, delegate()
        {
            if (toggleWeekReward.value)
            {
                CurShowType = ShowType.weekReward;
            }
        });

        EventDelegate.Set(toggleScoreReward.onChange, delegate()
        {
            if (toggleScoreReward.value)
            {
                CurShowType = ShowType.scoreReward;
            }
        });
        uiGroupList.Add(ShowType.curRank, new List<UIGroup>());
        uiGroupList.Add(ShowType.serverRank, new List<UIGroup>());
        // The hot-card groups are bound to four existing children of the hot grid rather than
        // cloned. Their order (Tank, DPS, Aid, Ban) is the index that RefreshArenaHotRank and
        // SetGroupValue use.
        List<UIGroup> temp = new List<UIGroup>();
        BalanceArenaHotCardRankGroup group;
        group = new BalanceArenaHotCardRankGroup();
        group.InitGroup(uiPrefab.GetChildControl<Transform>("UISv_HotRankList/UIHotPanel/Grid/Group_TankHot").gameObject);
        temp.Add(group);
        group = new BalanceArenaHotCardRankGroup();
        group.InitGroup(uiPrefab.GetChildControl<Transform>("UISv_HotRankList/UIHotPanel/Grid/Group_DPSHot").gameObject);
        temp.Add(group);
        group = new BalanceArenaHotCardRankGroup();
        group.InitGroup(uiPrefab.GetChildControl<Transform>("UISv_HotRankList/UIHotPanel/Grid/Group_AidHot").gameObject);
        temp.Add(group);
        group = new BalanceArenaHotCardRankGroup();
        group.InitGroup(uiPrefab.GetChildControl<Transform>("UISv_HotRankList/UIHotPanel/Grid/Group_BanHot").gameObject);
        temp.Add(group);
        uiGroupList.Add(ShowType.hotCard, temp);
        uiGroupList.Add(ShowType.weekReward, new List<UIGroup>());
        uiGroupList.Add(ShowType.scoreReward, new List<UIGroup>());
        // Every list panel goes into the inherited subUIPanels collection.
        foreach (var panel in uiPanelList)
        {
            subUIPanels.Add(panel.Value);
        }
        EventDelegate.Set(close.onClick, DoClose);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // The handler is registered on every open and removed in OnClose, so rank replies only
        // reach the window while it is shown.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(33, 8, S2108_Balance_RankInfo, false);
    }


    protected override void OnClose()
    {
        base.OnClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(33, 8, S2108_Balance_RankInfo);
    }
    #endregion

   #region 请求数据
    /// <summary>
    /// Reply to the rank request. If the first tab is already active, setting the toggle again
    /// would not change CurShowType, so that tab is redrawn here directly. Otherwise turning the
    /// toggle on switches to the first tab through the setter, which draws it.
    /// </summary>
    void S2108_Balance_RankInfo(NetworkPacket _msg)
    {
           if (toggleCurServer.value)
           {
               RefreshCurServerRank();
           }
           toggleCurServer.value = true;
    }
    #endregion

    #region 刷新界面
    /// <summary>
    /// Draws this server's list from otherRankList, which BalanceArenaMgr holds; the window keeps
    /// no copy of the data.
    /// </summary>
    void RefreshCurServerRank()
    {
        RefreshRank(PluginSingleton<BalanceArenaMgr>.Instance.otherRankList);
    }

    void RefreshAllServerRank()
    {
        RefreshSeverRank(PluginSingleton<BalanceArenaMgr>.Instance.serverOtherRankList);
    }

    void RefreshHotCardRank()
    {
        RefreshArenaHotRank(PluginSingleton<BalanceArenaMgr>.Instance.hotCardList);
    }

    void RefreshWeekRewardRank()
    {
        RefreshArenaWeekRewardRank();
    }

    /// <summary>
    /// Score-rise rows come from the RefBalanceCoinRise table, not from server data, so this tab
    /// can draw before any reply arrives.
    /// </summary>
    void RefreshScoreRewardRank()
    {
        RefreshScoreRewardRank(RefBalanceCoinRise.GetRiseList());
    }
    #endregion

    #region 点击排行榜类型切换
    /// <summary>
    /// Hides all five list roots first, so exactly one is visible after a switch to any defined
    /// tab; the default case leaves everything hidden.
    /// </summary>
    void OnChangeGruop(ShowType _type)
    {
        foreach (var item in uiShowList)
        {
            item.Value.gameObject.SetActive(false);
        }

        switch (_type)
        {
            case ShowType.curRank:
                uiShowList[ShowType.curRank].gameObject.SetActive(true);
               RefreshCurServerRank();
                break;
            case ShowType.serverRank:
                uiShowList[ShowType.serverRank].gameObject.SetActive(true);
                RefreshAllServerRank();
                break;
            case ShowType.hotCard:
                uiShowList[ShowType.hotCard].gameObject.SetActive(true);
                RefreshHotCardRank();
                break;
            case ShowType.weekReward:
                uiShowList[ShowType.weekReward].gameObject.SetActive(true);
                RefreshWeekRewardRank();
                break;
            case ShowType.scoreReward:
                uiShowList[ShowType.scoreReward].gameObject.SetActive(true);
                RefreshScoreRewardRank();
                break;
            default:
                break;
        }
    }
    #endregion

    #region 排行榜展示
    //排行榜面板
    void RefreshRank(List<BalanceArenaInfo> _rankList)
    {
        // Pool pattern shared by the rank and reward lists: grow the pool to the entry count, fill
        // the first N rows, pass null to the surplus rows so they hide themselves, then reposition
        // the table. For example, a pool of 5 with 3 entries fills rows 0 to 2 and hides rows 3
        // and 4. The pool never shrinks.
        List<UIGroup> groupList = uiGroupList[ShowType.curRank];
        for (int i = groupList.Count, max = _rankList.Count; i < max; i++)
        {
            groupList.Add(AddRankGroup());
            showGridList[ShowType.curRank].repositionNow = true;
        }
        for (int i = 0, max = _rankList.Count; i != max; i++)
        {
            // The cast relies on AddRankGroup being the only source of rows for this tab.
            BalanceArenaServerRankGroup group = (BalanceArenaServerRankGroup)groupList[i];
            group.SetGroupValue(_rankList[i]);
            showGridList[ShowType.curRank].repositionNow = true;
        }
        for (int i = _rankList.Count, max = groupList.Count; i < max; i++)
        {
            BalanceArenaServerRankGroup group = (BalanceArenaServerRankGroup)groupList[i];
            group.SetGroupValue(null);
            showGridList[ShowType.curRank].repositionNow = true;
        }
        // Reposition lays the table out straight away, so hidden rows leave no gaps in this frame.
        showGridList[ShowType.curRank].Reposition();
    }

    //排行榜面板
    void RefreshSeverRank(List<BalanceArenaInfo> _rankList)
    {
        // Same pool pattern as RefreshRank, but for the cross-server list, with its own grid and
        // pool.
        List<UIGroup> groupList = uiGroupList[ShowType.serverRank];
        for (int i = groupList.Count, max = _rankList.Count; i < max; i++)
        {
            groupList.Add(AddServerRankGroup());
            showGridList[ShowType.serverRank].repositionNow = true;
        }
        for (int i = 0, max = _rankList.Count; i != max; i++)
        {
            BalanceArenaServerRankGroup group = (BalanceArenaServerRankGroup)groupList[i];
            group.SetGroupValue(_rankList[i]);
            showGridList[ShowType.serverRank].repositionNow = true;
        }
        for (int i = _rankList.Count, max = groupList.Count; i < max; i++)
        {
            BalanceArenaServerRankGroup group = (BalanceArenaServerRankGroup)groupList[i];
            group.SetGroupValue(null);
            showGridList[ShowType.serverRank].repositionNow = true;
        }
        showGridList[ShowType.serverRank].Reposition();
    }

    //热点卡牌
    void RefreshArenaHotRank(List<List<core.Balance.rank>> _rankList)
    {
        // Fills the four fixed groups by index; a list longer than four would index past the pool.
        // The index is passed on so the fourth group can show counts instead of rates.
        List<UIGroup> groupList = uiGroupList[ShowType.hotCard];
        for (int a = 0, max = _rankList.Count; a != max; a++)
        {
            BalanceArenaHotCardRankGroup group = (BalanceArenaHotCardRankGroup)groupList[a];
            group.SetGroupValue(_rankList[a], a);
        }
    }

    //周积分奖励
    void RefreshArenaWeekRewardRank()
    {
        List<UIGroup> groupList = uiGroupList[ShowType.weekReward];
        // Copies the reward table's values, so the row order follows the order in which that
        // dictionary enumerates.
        List<RefBalanceReward> exDataList = new List<RefBalanceReward>(RefBalanceReward.balanceReward.Values);
        for (int a = groupList.Count, max = exDataList.Count; a < max; a++)
        {
            groupList.Add(AddWeekRewardGroup());
            showGridList[ShowType.weekReward].repositionNow = true;
        }
        for (int a = 0, max = exDataList.Count; a != max; a++)
        {
            BalanceArenaWeekRewardRankGroup group = (BalanceArenaWeekRewardRankGroup)groupList[a];
            group.parent.SetActive(true);
            group.SetGroupValue(exDataList[a]);
            showGridList[ShowType.weekReward].repositionNow = true;
        }
        for (int a = exDataList.Count, max = groupList.Count; a < max; a++)
        {
            BalanceArenaWeekRewardRankGroup group = (BalanceArenaWeekRewardRankGroup)groupList[a];
            group.SetGroupValue(null);
            showGridList[ShowType.weekReward].repositionNow = true;
        }
        showGridList[ShowType.weekReward].Reposition();
    }
    //积分涨幅奖励
    void RefreshScoreRewardRank(List<RefBalanceCoinRise> _rankList)
    {
        // Same pool pattern. Each filled row also gets its position, and surplus rows get index 0
        // along with the null that hides them.
        List<UIGroup> groupList = uiGroupList[ShowType.scoreReward];
        for (int i = groupList.Count, max = _rankList.Count; i < max; i++)
        {
            groupList.Add(AddScoreRewardGroup());
            showGridList[ShowType.scoreReward].repositionNow = true;
        }
        for (int i = 0, max = _rankList.Count; i != max; i++)
        {
            BalanceArenaScoreRewardRankGroup group = (BalanceArenaScoreRewardRankGroup)groupList[i];
            group.SetGroupValue(_rankList[i],i);
            showGridList[ShowType.scoreReward].repositionNow = true;
        }
        for (int i = _rankList.Count, max = groupList.Count; i < max; i++)
        {
            BalanceArenaScoreRewardRankGroup group = (BalanceArenaScoreRewardRankGroup)groupList[i];
            group.SetGroupValue(null,0);
            showGridList[ShowType.scoreReward].repositionNow = true;
        }
        showGridList[ShowType.scoreReward].Reposition();
    }


    /// <summary>
    /// Clones the shared row template under the curRank grid; AddServerRankGroup does the same
    /// under the serverRank grid, with the same template.
    /// </summary>
    BalanceArenaServerRankGroup AddRankGroup()
    {
        BalanceArenaServerRankGroup group = new BalanceArenaServerRankGroup();
        GameObject temp = NGUITools.AddChild(showGridList[ShowType.curRank].gameObject, serverRankGroup);
        group.InitGroup(temp);
        return group;
    }
    BalanceArenaServerRankGroup AddServerRankGroup()
    {
        BalanceArenaServerRankGroup group = new BalanceArenaServerRankGroup();
        GameObject temp = NGUITools.AddChild(showGridList[ShowType.serverRank].gameObject, serverRankGroup);
        group.InitGroup(temp);
        return group;
    }

    /// <summary>
    /// Clones the weekly reward template under its grid; AddScoreRewardGroup does the same with the
    /// score-rise template.
    /// </summary>
    BalanceArenaWeekRewardRankGroup AddWeekRewardGroup()
    {
        BalanceArenaWeekRewardRankGroup group = new BalanceArenaWeekRewardRankGroup();
        GameObject temp = NGUITools.AddChild(showGridList[ShowType.weekReward].gameObject, weekRewardRankGroup);
        group.InitGroup(temp);
        return group;
    }

    BalanceArenaScoreRewardRankGroup AddScoreRewardGroup()
    {
        BalanceArenaScoreRewardRankGroup group = new BalanceArenaScoreRewardRankGroup();
        GameObject temp = NGUITools.AddChild(showGridList[ShowType.scoreReward].gameObject, scoreRewardRankGroup);
        group.InitGroup(temp);
        return group;
    }
    #endregion
    void OnGetRankListView(NetworkPacket _msg)
    {
        RefreshCurServerRank();
    }

    public static void OpenRankWindow()
    {
        // Both requests are sent before the window opens; the rank reply is handled by
        // S2108_Balance_RankInfo, which OnPreOpen registers.
        PluginSingleton<BalanceArenaMgr>.Instance.OnC2115_Balance_HotHeroRank();
        PluginSingleton<BalanceArenaMgr>.Instance.OnC2108_Balance_RankInfo();
        Open();
    }
}

/// <summary>
/// One row of a rank list: rank label or medal sprite, score, win rate and player summary. A click
/// opens the opponent view.
/// </summary>
public class BalanceArenaServerRankGroup : UIGroup
{
    private UILabelEx ranking;
    private UISprite sptRanking;
    private UILabelEx playerScore;
    private UILabelEx playerWinRate;
    UIPlayerGroup playerGroup = new UIPlayerGroup();

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        // Makes sure the row root has a UIEventTrigger, so the whole row can be clicked.
        groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
        ranking = _parent.GetChildControl<UILabelEx>("Lbl_Ranking");
        sptRanking = _parent.GetChildControl<UISprite>("Lbl_Ranking/Spt_Ranking");
        playerScore = _parent.GetChildControl<UILabelEx>("Lbl_RecordNum");
        playerWinRate = _parent.GetChildControl<UILabelEx>("Lbl_WinNum");
        playerGroup.InitGroup(_parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
    }

    public void SetGroupValue(BalanceArenaInfo _arenaInfo)
    {
        // sid keeps the entry's cid for the row, or 0 when the row is hidden.
        sid = _arenaInfo != null ? _arenaInfo.cid : 0;
        parent.SetActive(_arenaInfo != null);
        if (_arenaInfo == null)
            return;
        // Ranks of 3 or less show no text and take their sprite from ArenaRankIcon, indexed by the
        // rank itself. Higher ranks show the rank string over the ArenaRankBg sprite.
        ranking.text = _arenaInfo.ranking <= 3 ? string.Empty : GeneralDefine.GetRankString(_arenaInfo.ranking);
        RefIcon.SetSprite(sptRanking, _arenaInfo.ranking <= 3 ? ArenaMgr.ArenaRankIcon[_arenaInfo.ranking] : "ArenaRankBg");
        playerScore.text = _arenaInfo.score.ToString();
        // A player with no games shows 50. Otherwise the rate is wins times 100 over games played;
        // for example, 7 wins and 3 losses give 70, shown as "70%".
        float rate = (_arenaInfo.winTime + _arenaInfo.loseTime) == 0 ? 50 : (_arenaInfo.winTime * 100 / (_arenaInfo.winTime + _arenaInfo.loseTime));
        playerWinRate.text = RefLanguage.GetLang("$balanceArenaWinPre", rate + "%");
        playerGroup.SetGroupValue(_arenaInfo);
        EventDelegate.Add(groupButton.onClick, playerGroup.ViewOpponentData);
    }
}

/// <summary>
/// One hot-card category, with up to three hero slots and a tip that replaces them when the
/// category has no data.
/// </summary>
public class BalanceArenaHotCardRankGroup : UIGroup
{
    /// <summary>
    /// One hero slot: a card view, its name and a rate text.
    /// </summary>
    class HotCardGroup
    {
        private UILabel lblName;
        private UILabel LblRate;
        public GameObject parent;
        UIBaseCardGroup cardGroup = new UIBaseCardGroup();
        public void Init(GameObject _parent)
        {
            cardGroup.InitGroup(_parent);
            lblName = _parent.GetChildControl<UILabel>("Lbl_Name");
            LblRate = _parent.GetChildControl<UILabel>("Lbl_Rate");
            parent = _parent;
        }
        public void SetValue(CardInfo _card, string _rate)
        {
            // Quality is forced to 1 before drawing, so every hot card shows at the same quality
            // whatever the CardInfo held.
            _card.quality = 1;
            cardGroup.SetCardGroupValue(_card);
            lblName.text = _card.cardData.GetName();
            LblRate.text = _rate;
        }
    }

    List<HotCardGroup> playerGroupList = new List<HotCardGroup>();
    private GameObject notHeroTip;
    private GameObject heroList;

    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        // Binds exactly three slots, Hero1 to Hero3, so at most three entries per category are
        // shown; extra entries are ignored.
        for (int c = 1; c < 4; c++)
        {
            HotCardGroup card = new HotCardGroup();
            card.Init(_parent.GetChildControl<Transform>("Perfab_hero/All_Hero/Hero" + c).gameObject);
            playerGroupList.Add(card);
        }
        heroList = _parent.GetChildControl<Transform>("Perfab_hero/All_Hero").gameObject;
        notHeroTip = _parent.GetChildControl<Transform>("Lbl_NotHero").gameObject;
    }
    public void SetGroupValue(List<core.Balance.rank> _arenaInfo, int _index)
    {
        // A null or empty list shows only the "no hero" tip and leaves the slots as they were.
        heroList.SetActive(_arenaInfo != null && _arenaInfo.Count != 0);
        notHeroTip.SetActive(_arenaInfo == null || _arenaInfo.Count == 0);
        if (_arenaInfo == null || _arenaInfo.Count == 0)
            return;
        for (int i = 0; i < playerGroupList.Count; i++)
        {
            // Slots with no entry are hidden; for example, two entries show slots 0 and 1 and hide
            // slot 2.
            playerGroupList[i].parent.SetActive(_arenaInfo.Count -1 >= i);
            if (_arenaInfo.Count-1 < i)
                continue;
            CardInfo card = new CardInfo();
            card.SetRefData(_arenaInfo[i].balanceCardId, 1);
            // The rate is stageTimes over TotalTimes as a fixed-point percentage; for example, 30
            // of 120 gives "25.00%".
            string rate = GameMessage.GetLang("$Win_BalanceHotCardRate", string.Format("{0:F}",_arenaInfo[i].stageTimes*100f/_arenaInfo[i].TotalTimes)+"%");
            // The fourth category (built from Group_BanHot) shows the total count through a
            // different language key instead of a rate.
            if (_index == 3)
            {
                rate = GameMessage.GetLang("$Win_BalanceHotCardTimes", _arenaInfo[i].TotalTimes);
            }
            playerGroupList[i].SetValue(card,rate);
        }
    }
}

/// <summary>
/// One weekly reward row: the rank or rank range it covers and up to three reward icons with
/// counts.
/// </summary>
public class BalanceArenaWeekRewardRankGroup : UIGroup
{
    private UILabelEx ranking;
    private UISprite sptRanking;
    private GameObject otherRankObj;
    private UILabelEx lblCrystal;
    private UILabelEx lblGold;
    private UILabelEx lblFame;
    List<UISprite> rewardIcon = new List<UISprite>();
    List<UILabel> rewardCount = new List<UILabel>();
   
    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        ranking = _parent.GetChildControl<UILabelEx>("Lbl_Ranking");
        otherRankObj = _parent.GetChildControl<Transform>("Lbl_Other2").gameObject;
        sptRanking = _parent.GetChildControl<UISprite>("Lbl_Ranking/Spt_Ranking");
        lblCrystal = _parent.GetChildControl<UILabelEx>("AllSign/Lbl_DiamondsNum");
        lblGold = _parent.GetChildControl<UILabelEx>("AllSign/Lbl_GoldNum");
        lblFame = _parent.GetChildControl<UILabelEx>("AllSign/Lbl_MedalNum");
        // Icons and counts are listed as diamonds, medal, gold. Reward item i is drawn into slot
        // i, so the reward's item order decides which slot each item uses.
        rewardIcon.Add(_parent.GetChildControl<UISprite>("AllSign/Lbl_DiamondsNum/Spt_Icon"));
        rewardIcon.Add(_parent.GetChildControl<UISprite>("AllSign/Lbl_MedalNum/Spt_Icon"));
        rewardIcon.Add(_parent.GetChildControl<UISprite>("AllSign/Lbl_GoldNum/Spt_Icon"));
        rewardCount.Add(_parent.GetChildControl<UILabel>("AllSign/Lbl_DiamondsNum"));
        rewardCount.Add(_parent.GetChildControl<UILabel>("AllSign/Lbl_MedalNum"));
        rewardCount.Add(_parent.GetChildControl<UILabel>("AllSign/Lbl_GoldNum"));
    }

    public void SetGroupValue(RefBalanceReward _refReward)
    {
        parent.SetActive(_refReward !=null);
        if (_refReward == null)
            return;
        // The row's contents come through two lookups, from reward entry to mail to prize. If
        // either lookup fails, the method returns after the row was already activated.
        RefMail mail = RefMail.GetRef(_refReward.MailID);
        if (mail == null)
            return;
        RefReward reward = RefReward.GetReward(mail.PrizeID);
        if (reward == null)
            return;
        sptRanking.gameObject.SetActive(true);
        // A range with equal bounds shows a single rank.
        if (_refReward.MaxRanking == _refReward.MinRanking)
        {
            ranking.text = GeneralDefine.GetRankString(_refReward.MaxRanking);
            ranking.gameObject.SetActive(true);
            otherRankObj.SetActive(false);
        }
        else if (_refReward.MinRanking >= 9999 || _refReward.MaxRanking <= 0)
        {
            otherRankObj.SetActive(true);
            ranking.gameObject.SetActive(false);
        }
        else
        {
            otherRankObj.SetActive(false);
            ranking.gameObject.SetActive(true);
            // Otherwise the range is written MaxRanking first, then MinRanking, joined with "~".
            ranking.text = GeneralDefine.GetRankString(_refReward.MaxRanking) + "ArenaRank" + "~" + GeneralDefine.GetRankString(_refReward.MinRanking);
        }

        for (int i = 0; i < reward.ItemCountList.Count; i++)
        {
            RefIcon.SetSprite(rewardIcon[i], RefUniformItem.GetRef(reward.ItemList[i]).IconID);
            rewardCount[i].text = reward.ItemCountList[i].ToString();
        }
        // Slots past the reward's item count are hidden; for example, two items hide slot 2, the
        // gold slot.
        for (int i = reward.ItemCountList.Count; i < 3; i++)
        {
            rewardIcon[i].gameObject.SetActive(false);
            rewardCount[i].gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// One score-rise reward row: a normal and a VIP progress bar with their range labels, a
/// description and the crystal reward.
/// </summary>
public class BalanceArenaScoreRewardRankGroup : UIGroup
{
    private UILabelEx lblScreentRange;
    private UILabelEx lblNormalRange;
    private UILabelEx lblVipRange;
    UILabelEx lblRewardCrystal;
    List<GameObject> imgBk = new List<GameObject>();
    List<GameObject> imgBkVip = new List<GameObject>();
    public override void InitGroup(GameObject _parent)
    {
        base.InitGroup(_parent);
        lblScreentRange = _parent.GetChildControl<UILabelEx>("NewersProgress/Lbl_Range");
        lblNormalRange = _parent.GetChildControl<UILabelEx>("AllSign/Gray/Spt_ProgressBg/Lbl_Range");
        lblVipRange = _parent.GetChildControl<UILabelEx>("AllSign/Gold/Spt_ProgressBg/Lbl_Range");
        lblRewardCrystal = _parent.GetChildControl<UILabelEx>("NewersProgress/Lbl_AwardNum");
        // Each list holds the back bar and the fill bar of one progress bar, so both get the same
        // sprite.
        imgBk.Add(_parent.GetChildControl<Transform>("AllSign/Gray/Spt_ProgressBg/Spt_BackBar").gameObject);
        imgBk.Add(_parent.GetChildControl<Transform>("AllSign/Gray/Spt_ProgressBg/Spt_ProgressBar").gameObject);
        imgBkVip.Add(_parent.GetChildControl<Transform>("AllSign/Gold/Spt_ProgressBg/Spt_BackBar").gameObject);
        imgBkVip.Add(_parent.GetChildControl<Transform>("AllSign/Gold/Spt_ProgressBg/Spt_ProgressBar").gameObject);
    }

    public void SetGroupValue(RefBalanceCoinRise _exData,int _index)
    {
        parent.SetActive(_exData != null);
        if (_exData == null)
            return;
        foreach (var item in imgBk)
        {
            RefIcon.SetSprite(item.GetComponent<UISprite>(), _exData.BloodID);
        }
        foreach (var item in imgBkVip)
        {
            RefIcon.SetSprite(item.GetComponent<UISprite>(), _exData.VipBloodID);
        }
        lblScreentRange.text = GameMessage.GetLang("$Balance_CoinRise",_exData.LowPresent);
        // Range text is "LowCount-HighCount". When HighPresent is 0 the upper part is left blank;
        // for example, LowCount 100 gives "100-". The VIP label gets the same text.
        lblNormalRange.text = _exData.LowCount+"-"+(_exData.HighPresent == 0 ? "" : _exData.HighCount.ToString());
        lblVipRange.text = _exData.LowCount+"-"+(_exData.HighPresent == 0 ? "" : _exData.HighCount.ToString());
        // The reward count shown is SysCount, the same for normal and VIP.
        lblRewardCrystal.text = _exData.SysCount.ToString();
    }
}
