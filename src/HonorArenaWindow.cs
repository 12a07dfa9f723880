/*
 * Runs the honor arena main screen. On open it registers network handlers and a one-second timer.
 * It then requests the player's arena info for the current tier, any defense or attack team not
 * yet loaded, and the fight review list. It fills the labels and the opponent list from the data
 * cached in HonorArenaMgr. Server responses either rebuild the whole window and list or only the
 * countdown text, and the timer keeps the cooldown and remaining-fights text current. Opponent
 * rows are HonorPrepareRankProxy objects that are reused across refreshes. lastChanllengeState,
 * shared by RefreshList and RefreshRestTime, makes rows change their challenge button only when
 * the cooldown state flips.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class HonorArenaWindow : BaseWindowWrapper<HonorArenaWindow>
{
    private UILabel lblRank;
    private UILabel lblRestNum;
    private UILabel lblCurRankReward;
    private UILabel lblTotalReward;
    private UILabel lblTimeCD;
    private UILabel lblOnlyTimeCD;

    private UIButton btnReward;
    private UIButton btnShop;
    private UIButton btnRecord;
    private UIButton btnRank;
    private UIButton btnRule;
    private UIButton btnReset;

    private UISprite sptRecord;

    private UIButtonEx btnGetReward;

    private GameObject prefab;

    private UIPanel panel;
    private UITable table;
    private UIScrollView scorllView;

    private UIPlayerGroup playerGroup = new UIPlayerGroup();

    protected override void OnInitUIControlLogic()
    {
        // This group shows the local player's own portrait and info, separate from the opponent
        // rows.
        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Container_PlayerInfo/Prefab_PlayerGroup").gameObject);
        lblRank = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Ranking");
        lblRestNum = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_FightTime");
        lblCurRankReward = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_RewardTime");
        lblTotalReward = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_RewardNow");
        btnReward = uiPrefab.GetChildControl<UIButton>("Btn_Viewreward");
        btnRecord = uiPrefab.GetChildControl<UIButton>("Btn_Record");
        btnRank = uiPrefab.GetChildControl<UIButton>("Btn_Rank");
        btnShop = uiPrefab.GetChildControl<UIButton>("Btn_Shop");
        btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        btnGetReward = uiPrefab.GetChildControl<UIButtonEx>("Container_PlayerInfo/Btn_Get");
        sptRecord = uiPrefab.GetChildControl<UISprite>("Btn_Record/Spt_Flag");

        prefab = uiPrefab.GetChildControl<Transform>("UISv_Player/Prefab_Player").gameObject;

        panel = uiPrefab.GetChildControl<UIPanel>("UISv_Player/Panel");
        // The scroll view and the panel are two components on the same "UISv_Player/Panel" node.
        scorllView = uiPrefab.GetChildControl<UIScrollView>("UISv_Player/Panel");
        table = uiPrefab.GetChildControl<UITable>("UISv_Player/Panel/UIGrid");

        lblTimeCD = uiPrefab.GetChildControl<UILabel>("Lbl_TimeCD");
        lblOnlyTimeCD = uiPrefab.GetChildControl<UILabel>("Lbl_OnlyTimeCD");

        btnReset = uiPrefab.GetChildControl<UIButton>("Btn_Reset");

        table.sorting = UITable.Sorting.Custom;

        // The record flag stays hidden until the fight review response runs RefreshRecordFlag.
        sptRecord.gameObject.SetActive(false);

        EventDelegate.Set(btnReward.onClick, OnRewardClick);
        EventDelegate.Set(btnRecord.onClick, OnRecordClick);
        EventDelegate.Set(btnShop.onClick, OnShopClick);
        EventDelegate.Set(btnRank.onClick, OnRankClick);
        EventDelegate.Set(btnRule.onClick, OnRuleClick);
        EventDelegate.Set(btnGetReward.onClick, OnGetRewardClick);
        EventDelegate.Set(btnReset.onClick, OnResetClick);

        subUIPanels.Add(panel);
    }

    /// <summary>
    /// Sets up a one-shot callback: after the table's next reposition, the scroll view jumps back
    /// to its start. The callback then clears itself, so later repositions from RefreshList keep
    /// the player's scroll position. It must be called before the reposition it is meant to catch.
    /// </summary>
    public void InitOpenEvent()
    {
        table.onReposition = delegate()
        {
            scorllView.ResetPosition();
            table.onReposition = null;
        };
    }
    //一连串的初始化（打开界面做的重置相关）
    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.HonorArena);
        // Both (23, 6) and (25, 33) go to GetGloryArenaPlayerInfo, so either response rebuilds the
        // window and list. Every registration here must be matched in OnPreClose with the same
        // codes and delegate, or the handler stays registered after the window closes.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 6, GetGloryArenaPlayerInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 8, QueryGloryArenaFightReviewList);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 7, GetGloryArenaRankRewards);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 10, BuyGloryArenaFightTimes);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 14, ResetGloryArenaFightCD);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 8, OnGetCardTeam);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(25, 33, GetGloryArenaPlayerInfo);
        // RefreshRestTime is called every second while the window is open, to update the countdown
        // text.
        OnTimeMsg.RegisterMsg(OnTimeMsgType.ONE_SECOND, RefreshRestTime);
    }
    //一连串的取消注册
    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 6, GetGloryArenaPlayerInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 8, QueryGloryArenaFightReviewList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 7, GetGloryArenaRankRewards);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 10, BuyGloryArenaFightTimes);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 14, ResetGloryArenaFightCD);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 8, OnGetCardTeam);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(25, 33, GetGloryArenaPlayerInfo);
        OnTimeMsg.UnregisterMsg(OnTimeMsgType.ONE_SECOND, RefreshRestTime);
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // An empty first slot in recordBattle means the team has not been loaded yet, so it is
        // requested. OnGetCardTeam, registered for (3, 8), then refreshes each row's power.
        if ((PluginSingleton<CardTeamMgr>.Instance.honorDefenseTeam.recordBattle[0] == null))
        {
            PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(TeamType.HONOR_DEFENSE);
        }
        if ((PluginSingleton<CardTeamMgr>.Instance.honorAttackTeam.recordBattle[0] == null))
        {
            PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(TeamType.HonorAttackTeam);
        }
        //根据竞技场类型请求数据, 高端是0， 低端是1
        if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == 0)
        {
            Singleton<HonorArenaMgr>.Instance.SendGetGloryArenaPlayerInfo();
        }
        else if (Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType == 1)
        {
            Singleton<HonorArenaMgr>.Instance.Send_C1921_LowGloryArena_GetPlayerInfo();
        }
        Singleton<HonorArenaMgr>.Instance.SendQueryGloryArenaFightReviewList();
        // These run at once on cached manager data, so the screen shows the previous values, or is
        // cleared if there is no player info, until the responses arrive and run them again.
        RefreshWindow();
        RefreshList();
    }

    private void RefreshWindow()
    {
        // The player group is filled even when there is no arena info; only the arena fields are
        // cleared.
        playerGroup.SetGroupValue(PluginSingleton<PlayerInforMgr>.Instance.playerInfo);
        if (Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo == null)
        {
            ClearWindow();
            return;
        }
        lblRank.text = string.Format(RefLanguage.GetLang("HonorAreanCurRank"), Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.rank);
        // lblRestNum is filled by RefreshRestTime rather than here, because its text depends on
        // the cooldown state.
        RefreshRestTime();
        lblCurRankReward.text = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.curRankRewards.ToString();
		lblTotalReward.text = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.totalRankRewards.ToString();
        // The claim button is enabled only when there is a non-zero reward total to collect.
        btnGetReward.isEnabled = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.totalRankRewards != 0;
    }

    /// <summary>
    /// Leaves the countdown labels and the reset button as they were; only RefreshRestTime changes
    /// those.
    /// </summary>
    private void ClearWindow()
    {
        lblRank.text = string.Empty;
        lblRestNum.text = string.Empty;
        lblCurRankReward.text = string.Empty;
        lblTotalReward.text = string.Empty;
        btnGetReward.isEnabled = false;
    }

    /// <summary>
    /// This pool of rows grows to the longest challenge list seen and never shrinks; rows past the
    /// current list are hidden.
    /// </summary>
    private List<HonorPrepareRankProxy> rankProxyList = new List<HonorPrepareRankProxy>();
    /// <summary>
    /// True means the fight cooldown has ended (seconds left &lt;= 0) and the challenge buttons are
    /// enabled; it starts as true.
    /// </summary>
    private bool lastChanllengeState = true;

    private void RefreshList()
    {
        if (null == Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo)
        {
            return;
        }

        for (int i = 0; i < Singleton<HonorArenaMgr>.Instance.challengeList.Count; i ++)
        {
            HonorPrepareRankProxy rankProxy =  null;
            if (rankProxyList.Count <= i)
            {
                // A new row is created from the template prefab under the table only when the pool
                // has no row at this index.
                rankProxy = new HonorPrepareRankProxy(NGUITools.AddChild(table.gameObject, prefab));
                rankProxyList.Add(rankProxy);
            }
            else
            {
                rankProxy = rankProxyList[i];
            }
			// Seconds left until fightCDTime in server time. For example, 30 seconds ahead gives
			// 30 and disables challenges, while a time already past gives a negative value and
			// enables them.
			int sec = (int)Singleton<HonorArenaMgr>.Instance.fightCDTime.Subtract(PluginSingleton<VersionMgr>.Instance.serverNow).TotalSeconds;
			rankProxy.SetData(Singleton<HonorArenaMgr>.Instance.challengeList[i], sec <= 0);
			// This records the state applied to the rows, so the per-second RefreshRestTime only
			// updates the rows again when the state changes.
			lastChanllengeState = (sec <= 0);
        }
        // Rows past the current opponent count are hidden, not destroyed; SetData shows them again
        // when they are reused.
        for (int i = Singleton<HonorArenaMgr>.Instance.challengeList.Count; i < rankProxyList.Count; i++)
        {
            rankProxyList[i].Show(false);
        }

        // Asks the table to lay out the rows again; if InitOpenEvent was called, this reposition
        // also resets the scroll.
        table.repositionNow = true;
    }
    //一连串的按键操作
    #region
    private void OnGetRewardClick()
    {
        Singleton<HonorArenaMgr>.Instance.SendGetGloryArenaRankRewards();
    }

    private void OnRewardClick()
    {
        BaseWindowWrapper<HonorRewardWindow>.instance.OpenWnd(Singleton<HonorArenaMgr>.Instance.arenaInfo.arenaType);
    }

    private void OnRecordClick()
    {
        BaseWindowWrapper<HonorArenaRecordWindow>.instance.DoOpen();
        sptRecord.gameObject.SetActive(false);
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

    private void OnResetClick()
    {
        // The crystal price comes from the price table, looked up by how many resets have already
        // been done.
        int curTimes = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.resetCDtimes;
        int price = RefCrystalPrice.GetRefCrystalPrice(curTimes).RefreshGloryArenaFightCD;
        string msg = GameMessage.GetLang("$arenaresetcd", price) + '\n' + GameMessage.GetLang("$alreadyresetcount", curTimes);
        // Confirming checks the crystal count and then sends the reset; cancelling does nothing.
        // The response reaches ResetGloryArenaFightCD.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(msg, () =>
        {
            if (ItemMgr.CheckItemCount(PrizeType.Crystal, price))
            {
                Singleton<HonorArenaMgr>.Instance.SendResetGloryArenaFightCD();
            }
        }, UnityEngineExtends.DoNothing, false);
    } 
    #endregion
    private void RefreshRecordFlag()
    {
        // The flag follows the manager's needShowRecordFlag; OnRecordClick hides it again when the
        // record window is opened.
        sptRecord.gameObject.SetActive(Singleton<HonorArenaMgr>.Instance.needShowRecordFlag);
    }

    private void QueryGloryArenaFightReviewList(CrystalNetClient.NetworkPacket _msg)
    {
        c2g.S_QueryGloryArenaFightReviewList.data msgData = _msg.GetPacketData<c2g.S_QueryGloryArenaFightReviewList.data>();
        // The flag is read from HonorArenaMgr, not from the packet.
        RefreshRecordFlag();
    }

    private void GetGloryArenaRankRewards(CrystalNetClient.NetworkPacket _msg)
    {
        // Claiming changes only the reward total, so only that label and the claim button are
        // updated.
        lblTotalReward.text = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.totalRankRewards.ToString();
        btnGetReward.isEnabled = Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.totalRankRewards != 0;
    }

    private void BuyGloryArenaFightTimes(CrystalNetClient.NetworkPacket _msg)
    {
        // Buying fights changes fightTimes, which RefreshRestTime shows in the remaining-fights
        // text.
        RefreshRestTime();
    }

    private void ResetGloryArenaFightCD(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshRestTime();
    }

    private void GetGloryArenaPlayerInfo(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshWindow();
        RefreshList();
    }

    private void OnGetCardTeam(CrystalNetClient.NetworkPacket _msg)
    {
        // Each row's power is refreshed; the player's own row shows the power of the newly loaded
        // defense team.
        for (int i = 0; i < rankProxyList.Count; i++)
        {
            if (null == rankProxyList[i])
            {
                continue;
            }
            rankProxyList[i].RefreshBattlePower();
        }
    }

    /// <summary>
    /// The params signature fits the timer callback; it is also called directly with no arguments.
    /// </summary>
    private void RefreshRestTime(params object[] _objs)
    {
        if (null == Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo)
        {
            return;
        }
        int sec = (int)Singleton<HonorArenaMgr>.Instance.fightCDTime.Subtract(PluginSingleton<VersionMgr>.Instance.serverNow).TotalSeconds;
        bool challengeState = sec <= 0;
        // Rows are updated only when the state flips. For example, when seconds left goes from 1
        // to 0, challengeState becomes true, differs from the stored false, and all rows are
        // enabled once.
        if (challengeState != lastChanllengeState)
        {
            lastChanllengeState = challengeState;
            for (int i = 0; i < rankProxyList.Count; i++)
            {
                rankProxyList[i].SetChallengeState(challengeState);
            }
        }

        if (!challengeState)
        {
            // When switchtime is below GloryArenaIntenseTime, only the plain countdown label shows
            // and the reset button is hidden; otherwise the countdown label and the reset button
            // show.
            var isIntense = Singleton<HonorArenaMgr>.Instance.arenaInfo.switchtime - PluginSingleton<GeneralDefine>.Instance.GloryArenaIntenseTime < 0;
            lblTimeCD.gameObject.SetActive(!isIntense);
            lblOnlyTimeCD.gameObject.SetActive(isIntense);
            btnReset.gameObject.SetActive(!isIntense);
            lblRestNum.gameObject.SetActive(false);
            // Both labels get the same text; only one of them is active.
            lblTimeCD.text = TimeUtil.SecondsToTime_Twe(sec) + RefLanguage.GetLang("$Win_ArenaPrepare_TimeTitle");
            lblOnlyTimeCD.text = TimeUtil.SecondsToTime_Twe(sec) + RefLanguage.GetLang("$Win_ArenaPrepare_TimeTitle");
        }
        else
        {
            lblTimeCD.gameObject.SetActive(false);
            lblOnlyTimeCD.gameObject.SetActive(false);
            btnReset.gameObject.SetActive(false);
            lblRestNum.gameObject.SetActive(true);
            // The count is wrapped in an NGUI color tag and closed with "[-]", turning red at zero
            // fights. For example, with 3 fights and a maximum of 5, it reads "...3[-]/5" in
            // white.
            lblRestNum.text = RefLanguage.GetLang("$Win_ArenaPrepare_Title") + (Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.fightTimes == 0 ? PluginSingleton<GeneralDefine>.Instance.RedColor : PluginSingleton<GeneralDefine>.Instance.WhiteColor) +
                               Singleton<HonorArenaMgr>.Instance.arenaPlayerInfo.fightTimes + "[-]/" + PluginSingleton<GeneralDefine>.Instance.GloryArena_MaxFightTimes;
            // sec is reused for the recovery countdown, which is added in brackets only while
            // fightRecoverTime is still ahead.
            sec = (int)Singleton<HonorArenaMgr>.Instance.fightRecoverTime.Subtract(PluginSingleton<VersionMgr>.Instance.serverNow).TotalSeconds;
            if (sec > 0)
            {
                lblRestNum.text += string.Format("({0})", TimeUtil.SecondsToTime_Twe(sec));
            }
        }
    }
}
