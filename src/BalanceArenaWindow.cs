/*
 * Runs the auto-chess arena main window. It binds prefab widgets once, then on each open fills the
 * player panel, the defense team icons, three opponent cards, button red dots and the refresh
 * price from state held by BalanceArenaMgr, PlayerInforMgr and DailyRefreshValueMgr. Network
 * handlers registered in OnPreOpen and removed in OnPreClose redraw parts of the window when the
 * server reports a change. The refresh, team, rank and buy-challenge actions first refuse during
 * daily or weekly settlement, then send a request through BalanceArenaMgr or open another window.
 * Each remaining count shown is the VIP allowance plus bought minus used for the day, and refVip
 * is cached by OnSetPlayerInfo before the other methods read it.
 */
using core;
using core.ProtoEnum;
using CrystalNetClient;
using UnityEngine;
using c2g;
using System.Collections.Generic;
using LitJson;
using System;

/// <summary>
/// 竞技场（自走棋）
/// </summary>
public class BalanceArenaWindow : BaseWindowWrapper<BalanceArenaWindow>
{
    //玩家信息
    UILabel lblName;
    UILabel lblRank;
    UILabel lblWinPre;
    UILabel lblNum;
    UILabel lblGet;
    UILabel lblTime;
    UILabel lblDayGet;
    /// <summary>
    /// Ban slot frame; it is also appended as the last entry of battleTeamIconList, so the team
    /// drawing code paints it like any other slot.
    /// </summary>
    UISprite forbidIcon;

    //对手信息
    public Dictionary<int,BalanceArenaPlayerView> OtherPlayerViewList = new Dictionary<int, BalanceArenaPlayerView>();
    /// <summary>
    /// Holds eight frames in slot order: entries 0-3 are the four team members, 4-6 the three
    /// reserve members and 7 the ban frame, and OnSetPlayerTeamInfo paints recordBalanceTeamList[i]
    /// into entry i. OtherPlayerViewList above is keyed 0-2 for the Top1-Top3 opponent panels.
    /// </summary>
    List<UISprite> battleTeamIconList = new List<UISprite>();

    UILabel lblCrystal;
    UILabel lblPlatinum;
    UILabel lblRefreshTimes;
    UILabel lblChallengeTimes;

    UIButton btnEnemyRefresh;

    UILabel lblFreeTime;

    UILabel lblRefreshCost;

    UIButton btnRevenge;

    UIButton btnRank;
    UIButton btnBuyChallengeTimes;
    UIButton btnShop;
    UIButton btnAchieve;
    UIButton btnRecord;
    UIButton BtnRule;
    UIButton btnMyTeam;

    UILabel lblDes;
    UILabel lblAllCardDes;
    UILabel lblAllCardTime;

    //VIP信息
    RefVIP refVip;

    //按钮的红点提示
    UISprite recordRedTip;
    /// <summary>
    /// These red-dot sprites are set together by OnSetRedTip on open and one at a time by the
    /// matching server handlers while the window stays open.
    /// </summary>
    UISprite revengeRedTip;
   
    UISprite AchiveRedTip;

    /// <summary>
    /// Binds widgets and click handlers; OnOpen and the packet handlers rely on every field
    /// assigned here being non-null.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        // Opponent views are keyed 0, 1, 2 for Panel/Top1..Top3, and OnSetChallengeInfo fills them
        // by that key after sorting, so key 0 always shows the best-scoring opponent.
        for (int i = 0,count = 3; i < count; i++)
        {
            var player = new BalanceArenaPlayerView();
            player.Init(uiPrefab.GetChildControl<Transform>("Panel/Top" + (i + 1)).gameObject);
            OtherPlayerViewList[i] = player;
        }

        // The add order fixes the slot mapping: four team frames here, then three reserve frames
        // in the next loop, then the ban frame last.
        for (int i = 0,count = 4; i < count; i++)
        {
            battleTeamIconList.Add(uiPrefab.GetChildControl<UISprite>("Container_PlayerInfo/Team/Container_Team/Spt_TeamMember" + (i+1) + "/Spt_Frame"));
        }
        for (int i = 0,count=3; i < count; i++)
        {
            battleTeamIconList.Add(uiPrefab.GetChildControl<UISprite>("Container_PlayerInfo/Team/Container_Friend/Spt_ReserveMember" + (i+1) + "/Spt_Frame"));
        }
        forbidIcon = uiPrefab.GetChildControl<UISprite>("Container_PlayerInfo/Team/Container_Ban/Spt_BanMember/Spt_Frame");
        battleTeamIconList.Add(forbidIcon);

        lblName = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Name");
        lblRank = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Rank");
        lblWinPre = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_WinPre");
        lblNum = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Num");
        lblGet = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Get");
        lblTime = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_Get/Lbl_Time");
        lblDayGet = uiPrefab.GetChildControl<UILabel>("Container_PlayerInfo/Lbl_DayGet");

        lblCrystal = uiPrefab.GetChildControl<UILabel>("Container_Group/Group_Crystal/Lbl_Value");
        lblPlatinum = uiPrefab.GetChildControl<UILabel>("Container_Group/Group_Material/Lbl_Value");
        lblRefreshTimes = uiPrefab.GetChildControl<UILabel>("Container_Btn/Btn_Free/Lbl_Free");
        lblChallengeTimes = uiPrefab.GetChildControl<UILabel>("Container_Btn/Btn_Buy/Lbl_Remain");
        btnEnemyRefresh = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Free");
        // Bound to the same prefab label as lblRefreshTimes, so whichever of OnSetPlayerInfo or
        // OnSetRefreshPrice writes last decides the text shown.
        lblFreeTime = uiPrefab.GetChildControl<UILabel>("Container_Btn/Btn_Free/Lbl_Free");
        lblRefreshCost = uiPrefab.GetChildControl<UILabel>("Container_Btn/Btn_Free/Lbl_Crystal");
        btnRevenge = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Revenge");
        btnRank = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Rank");
        btnBuyChallengeTimes = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Buy");
        btnShop = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Shop");
        btnAchieve = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Achieve");
        btnRecord = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Record");
        BtnRule = uiPrefab.GetChildControl<UIButton>("Container_Btn/Btn_Rule");
        EventDelegate.Set(BtnRule.onClick, ()=>{ BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.BalanceArena); });
        btnMyTeam = uiPrefab.GetChildControl<UIButton>("Container_PlayerInfo/Team");
        EventDelegate.Set(btnEnemyRefresh.onClick, OnRefreshEnemy);
        // Same two guards as rank, refresh and buy: during daily settlement only the truce message
        // is shown, during weekly settlement a prompt appears whose confirm action calls OnReturn,
        // and only outside both does the team editor open.
        EventDelegate.Set(btnMyTeam.onClick,()=>{
            if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
            {
                GameMessage.ShowMessage("Balance_Truce");
                return;
            }
            if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), ()=>{
                    OnReturn();
                });
                return;
            }
            OnOpenBanWindow();
        });
        EventDelegate.Set(btnRank.onClick, ()=>{
            if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
            {
                GameMessage.ShowMessage("Balance_Truce");
                return;
            }
            if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), ()=>{
                    OnReturn();
                });
                return;
            }
            BalanceArenaRankWindow.OpenRankWindow();
        });
        // Record, achieve, shop and revenge open their windows directly with no settlement check.
        EventDelegate.Set(btnRecord.onClick, BaseWindowWrapper<BalanceArenaRecordWindow>.Open);
        EventDelegate.Set(btnAchieve.onClick, () => {
            BaseWindowWrapper<AchieveWindow>.instance.OpenWindow(TaskType.BalanceArena);
        });
        EventDelegate.Set(btnShop.onClick, () => {
            BaseWindowWrapper<ShopStaticWindow>.instance.OpenWindow(StoreType.BalanceArena);
        });
        EventDelegate.Set(btnBuyChallengeTimes.onClick, OnBuyChallengeTimes);
        EventDelegate.Set(btnRevenge.onClick, BaseWindowWrapper<BalanceArenaRevengeWindow>.Open);

        lblDes = uiPrefab.GetChildControl<UILabel>("Container_Tip/Lbl_Normal");
        lblAllCardDes = uiPrefab.GetChildControl<UILabel>("Container_Tip/Lbl_AllCard");
        lblAllCardTime = uiPrefab.GetChildControl<UILabel>("Container_Tip/Lbl_AllCard/Lbl_Time");

        recordRedTip = uiPrefab.GetChildControl<UISprite>("Container_Btn/Btn_Record/Spt_Tip");
        revengeRedTip = uiPrefab.GetChildControl<UISprite>("Container_Btn/Btn_Revenge/Spt_Tip");
        AchiveRedTip = uiPrefab.GetChildControl<UISprite>("Container_Btn/Btn_Achieve/Spt_Tip");
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        // Each registration here has a matching UnregisterHandler call in OnPreClose with the same
        // command, sub-command and method; keep the two lists in step when adding a handler.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_OPPONENT_INFO, S2101_Balance_OpponentInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_TEAM_INFO, S2103_Balance_TeamInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_OWN_INFO, S2104_Balance_OwnInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_SET_TEAM, S2105_Balance_SetTeam);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_REFRESH_BUY_TIMES, S210e_Balance_RefreshBuyTimes);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_BUY_FIGHT_TIMES, S2110_Balance_BuyFightTimes);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_REFRESH_OPPONENT, S210a_Balance_RefreshOpponent);
        // Sub-commands 19 and 20 are given as raw numbers, and the same numbers must be used in
        // OnPreClose for these handlers to be removed.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, 19, S2113_Balance_UpdateRevenge);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, 20, S2114_Balance_UpdateFightReview);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.SystemInfo, (int)SystemInfoSubCmd.UPDATA_CARD_HISTORY, OnS024a_UpdateAchieve);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_DRAW_CARD_INFO, S2117_Balance_DrawCardInfo);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_FIGHT_REVIEW, S2109_Balance_FightReviews);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_GET_MATERIAL, RefreshPlayerPlatinumChange);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)CommandId.PLAYER_INFO, (int)PlayerInfoSubCmd.UPDATE_MONEY, RefreshPlayerMoneyChange);
        // Switches the shared resource bar to the arena layout while this window is shown.
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.BalanceArena);
    }
    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_OPPONENT_INFO, S2101_Balance_OpponentInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_TEAM_INFO, S2103_Balance_TeamInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_OWN_INFO, S2104_Balance_OwnInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_SET_TEAM, S2105_Balance_SetTeam);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_REFRESH_BUY_TIMES, S210e_Balance_RefreshBuyTimes);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_BUY_FIGHT_TIMES, S2110_Balance_BuyFightTimes);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_REFRESH_OPPONENT, S210a_Balance_RefreshOpponent);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, 19, S2113_Balance_UpdateRevenge);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, 20, S2114_Balance_UpdateFightReview);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.SystemInfo, (int)SystemInfoSubCmd.UPDATA_CARD_HISTORY, OnS024a_UpdateAchieve);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_DRAW_CARD_INFO, S2117_Balance_DrawCardInfo);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_FIGHT_REVIEW, S2109_Balance_FightReviews);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.BALANCE, (int)BalanceSubCmd.S_BALANCE_GET_MATERIAL, RefreshPlayerPlatinumChange);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)CommandId.PLAYER_INFO, (int)PlayerInfoSubCmd.UPDATE_MONEY, RefreshPlayerMoneyChange);
    }
    /// <summary>
    /// Order matters: OnSetPlayerInfo caches refVip, which OnSetRefreshPrice reads in its first
    /// line, and OnSetRefreshPrice runs last so its text ends up on the shared free-refresh label.
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();
        // Starts the revenge button effect and the background effect on the whole prefab each time
        // the window opens.
        UINormalEffect.BeginEffect(this, "UI_BalanceArena_fuchou", btnRevenge.gameObject);
        UINormalEffect.BeginEffect(this, "UI_BalanceArena_beijing", uiPrefab);
        OnSetPlayerInfo();
        OnSetPlayerTeamInfo();
        OnSetChallengeInfo();
        OnSetRedTip();
        OnSetRefreshPrice();
    }
    /// <summary>
    /// Redraws the opponent cards from BalanceArenaMgr's otherThreeTeamInfoList rather than from
    /// fields of the packet.
    /// </summary>
    void S2101_Balance_OpponentInfo(NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<S_Balance_OpponentInfo.data>();
        OnSetChallengeInfo();
    }
    /// <summary>
    /// Redrawing the left panel recomputes the remaining challenge count from the daily counters,
    /// so the bought fight shows up there.
    /// </summary>
    void S2110_Balance_BuyFightTimes(NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<S_Balance_BuyFightTimes.data>();
        OnSetPlayerInfo();
    }
    void S2103_Balance_TeamInfo(NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<S_Balance_TeamInfo.data>();
    }
    void S2104_Balance_OwnInfo(NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<S_Balance_OwnInfo.data>();
    }
    void S2105_Balance_SetTeam(NetworkPacket _msg)
    {
        // Redraws the slot icons; if any slot is still empty, OnSetPlayerTeamInfo opens the team
        // window again.
        OnSetPlayerTeamInfo();
    }
    void S210a_Balance_RefreshOpponent(NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<S_Balance_RefreshOpponent.data>();
        // Only a successful refresh plays the refresh effect on each opponent avatar and
        // recomputes remaining refreshes and price; any other result leaves the screen unchanged.
        if(packet.result == GeneralErrorResult.Success)
        {
            foreach (var item in OtherPlayerViewList)
            {
                UINormalEffect.BeginEffect(this, "UI_BalanceArena_shuaxin", item.Value.avatarControl);
            }
            OnSetPlayerInfo();
            OnSetRefreshPrice();
        }
    }
    void S210e_Balance_RefreshBuyTimes(NetworkPacket _msg)
    {
        // Second step of a paid refresh: OnRefreshEnemy sends the buy request, and when the server
        // answers, this sends the actual refresh-opponent request, whose reply reaches
        // S210a_Balance_RefreshOpponent.
        PluginSingleton<BalanceArenaMgr>.Instance.OnC210a_Balance_RefreshOpponent();
    }
    void S2113_Balance_UpdateRevenge(NetworkPacket _msg)
    {
        // Recomputes the revenge red dot from remaining revenge times and the manager's list and
        // flag.
        revengeRedTip.gameObject.SetActive(OnSetRevengeRedTip());
    }
    void S2114_Balance_UpdateFightReview(NetworkPacket _msg)
    {
        recordRedTip.gameObject.SetActive(PluginSingleton<BalanceArenaMgr>.Instance.needShowRecordFlag);
    }
    void OnS024a_UpdateAchieve(NetworkPacket _msg)
    {
        // Shows the achievement dot while at least one arena achievement is reached.
        AchiveRedTip.gameObject.SetActive(Singleton<AchivementMgr>.Instance.GetReachCnt(TaskType.BalanceArena) > 0);
    }
    void S2117_Balance_DrawCardInfo(NetworkPacket _msg)
    {
        // Draw-card info from the server hands off to the reward window's OnTryOpen.
        BaseWindowWrapper<BalanceArenaRewardWindow>.instance.OnTryOpen();
    }
    void S2109_Balance_FightReviews(NetworkPacket _msg)
    {
        recordRedTip.gameObject.SetActive(PluginSingleton<BalanceArenaMgr>.Instance.needShowRecordFlag);
    }
    protected void RefreshPlayerPlatinumChange(NetworkPacket _msg)
    {
        // Crystal and platinum labels live in the left panel, so both currency updates simply
        // redraw the whole panel.
        OnSetPlayerInfo();
    }
    protected void RefreshPlayerMoneyChange(NetworkPacket _msg)
    {
        OnSetPlayerInfo();
    }

    /// <summary>
    /// 设置按钮的红点提示
    /// </summary>
    void OnSetRedTip()
    {
        // Record and achievement dots come straight from manager state; the revenge dot needs the
        // count check in OnSetRevengeRedTip.
        recordRedTip.gameObject.SetActive(PluginSingleton<BalanceArenaMgr>.Instance.needShowRecordFlag);
        revengeRedTip.gameObject.SetActive(OnSetRevengeRedTip());
        AchiveRedTip.gameObject.SetActive(Singleton<AchivementMgr>.Instance.GetReachCnt(TaskType.BalanceArena) > 0);
    }
    /// <summary>
    /// 设置是否显示复仇按钮的红点提示
    /// </summary>
    bool OnSetRevengeRedTip()
    {
        var refVIP = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel);
        // Remaining revenges = VIP daily allowance + bought today - used today, for example 2 + 1
        // - 3 = 0.
        var revengeTimes = refVIP.DailyBalanceRevengeTimes + PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.BALANCE_REVENGE_MY_BUYTIMES) - PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.BALANCE_REVENGE_MY_USETIMES);
        
        if(revengeTimes > 0)
        {
            // With revenges left, the dot shows when there is any revenge entry or the manager
            // flag is set; with none left, as in the 0 case above, only the flag decides.
            return PluginSingleton<BalanceArenaMgr>.Instance.RevengeInfoList.Count > 0 || PluginSingleton<BalanceArenaMgr>.Instance.needShowRevengeFlag;
        }
        return PluginSingleton<BalanceArenaMgr>.Instance.needShowRevengeFlag;
    }
    
    /// <summary>
    /// 左侧玩家信息
    /// </summary>
    void OnSetPlayerInfo()
    {
        // Caches the VIP row for the current level in refVip; OnSetRefreshPrice,
        // OnBuyChallengeTimes and OnRefreshEnemy read this cache, so this method must run before
        // them.
        refVip = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel);
        lblCrystal.text = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal.ToString();
        // Remaining free refreshes follow the same allowance + bought - used rule; this text goes
        // to the label shared with lblFreeTime.
        var refreshTimes = refVip.RefreshBalanceFightTimes + PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.REFRESH_BALANCE_FIGHT_TIMES_BUYTIMES) - PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.REFRESH_BALANCE_FIGHT_TIMES_USETIMES);
        lblRefreshTimes.text = RefLanguage.GetLang("$balanceArenaRefreshTimes",refreshTimes);
        // Remaining challenges, for example a daily count of 5 + 2 bought - 4 used gives 3.
        var challengeTimes = refVip.DailyBalanceFightCount + PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.BALANCE_FIGHT_TIMES_BUYTIMES) - PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.BALANCE_FIGHT_TIMES_USETIMES);
        lblChallengeTimes.text = RefLanguage.GetLang("$balanceArenaChallangeTimes",challengeTimes);

        var info = PluginSingleton<BalanceArenaMgr>.Instance.myInfo;
        lblName.text = info.name;
        lblRank.text = RefLanguage.GetLang("$balanceArenaRank",info.ranking);
        // With no fights yet the rate is shown as 50; otherwise wins*100/(wins+losses), so 3 wins
        // and 1 loss gives 75.
        float winPer = info.winTime+info.loseTime==0?50:info.winTime*100/(info.winTime+info.loseTime);
        lblWinPre.text = RefLanguage.GetLang("$balanceArenaWinPre", winPer + "%");
        lblNum.text = info.score.ToString();
        lblPlatinum.text = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.platinum.ToString();
        // Coin income is looked up by the current score; the label shows coins per period, with
        // the period's seconds divided by 60, so 3600 seconds shows as /60.
        var rise = RefBalanceCoinRise.GetRise((int)info.score);
        lblGet.text =rise.coin.ToString();
        lblTime.text = "/" + rise.second / 60 + GameMessage.GetLang("balanceGetCoinTime");
        lblDayGet.text = info.todayGetCoin.ToString();

        // Exactly one tip label is shown: the weekly free-card text in Normal mode, the all-card
        // text in Card mode.
        lblDes.gameObject.SetActive(PluginSingleton<BalanceArenaMgr>.Instance.statue.model == BalanceModel.Normal);
        lblAllCardDes.gameObject.SetActive(PluginSingleton<BalanceArenaMgr>.Instance.statue.model == BalanceModel.Card);
        if(PluginSingleton<BalanceArenaMgr>.Instance.statue.model == BalanceModel.Normal)
        {
            // Collects names of up to three gold-quality cards from the weekly free list, in list
            // order.
            var index = 0;
            var nameList = new string[3];
            for (int i = 0; i < PluginSingleton<BalanceArenaMgr>.Instance.weekFreeCardList.Count; i++)
            {
                if(PluginSingleton<BalanceArenaMgr>.Instance.weekFreeCardList[i].quality == (int)itemQuality.GOLD)
                {
                    // A fourth gold card logs an error and stops the scan, so the array never
                    // overflows.
                    if(index > 2)
                    {
                        Debug.LogError("每周红将数目大于三");
                        break;
                    }
                    nameList[index] = PluginSingleton<BalanceArenaMgr>.Instance.weekFreeCardList[i].cardData.GetName();
                    index++;
                }
            }
            // Slots not filled by the scan stay null when passed into the text.
            lblDes.text = GameMessage.GetLang("$Win_BalanceWeekFreeText",nameList[0],nameList[1],nameList[2]);
        }
        else
        {
            // Card mode shows the activity window built from the status open and close times in
            // the configured date format.
            lblAllCardTime.text = GameMessage.GetLang("$Win_BalanceAllHeroTime") + TimeUtil.GetActivityTime(PluginSingleton<BalanceArenaMgr>.Instance.statue.openTime, PluginSingleton<BalanceArenaMgr>.Instance.statue.closeTime, PluginSingleton<VersionMgr>.Instance.europeandateformat);
        }
    }

    /// <summary>
    /// 设置玩家的自走棋队伍信息
    /// </summary>
    void OnSetPlayerTeamInfo()
    {
        // Each non-null slot gets its model's icon; a null slot clears its frame and marks the
        // team as incomplete.
        var balanceTeamData = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam;
        var hasValueFlag = true;
        for (int i = 0; i < balanceTeamData.recordBalanceTeamList.Count; i++)
        {
            if(balanceTeamData.recordBalanceTeamList[i] != null)
            {
                RefIcon.SetSprite(battleTeamIconList[i], RefModel.GetModel(balanceTeamData.recordBalanceTeamList[i].cardData.ModelID).GetIconID());
            }
            else
            {
                RefIcon.SetSprite(battleTeamIconList[i], string.Empty);
                hasValueFlag = false;
            }
        }
        if(!hasValueFlag)
        {
            // An incomplete team opens the team editor automatically with the extra true argument,
            // unlike the plain call in OnOpenBanWindow.
            BaseWindowWrapper<BalanceArenaBanWindow>.instance.OpenTeamWindow(TeamType.Balance, PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam,true);
        }
    }
    /// <summary>
    /// 设置右侧对手信息
    /// </summary>
    void OnSetChallengeInfo()
    {
        var infoList = PluginSingleton<BalanceArenaMgr>.Instance.otherThreeTeamInfoList;
        var index = 0;
        // Copies the dictionary values into a list so they can be sorted; at most three views
        // exist to receive them.
        var sortList = new List<BalanceArenaInfo>(infoList.Values);
        sortList.Sort(Sort);
        foreach (var item in sortList)
        {
            OtherPlayerViewList[index].OnSetData(item);
            index++;
        }
    }
    int Sort(BalanceArenaInfo _info1, BalanceArenaInfo _info2)
    {
        // Negating CompareTo sorts by canGetScore descending, so scores 10, 30, 20 land on Top1,
        // Top2, Top3 as 30, 20, 10.
        return -_info1.canGetScore.CompareTo(_info2.canGetScore);
    }
    /// <summary>
    /// 设置刷新按钮的信息
    /// </summary>
    void OnSetRefreshPrice()
    {
        // Reads the cached refVip, so it must run after OnSetPlayerInfo; the remaining free
        // refreshes use allowance + bought - used.
        var refreshMaxNumber = refVip.RefreshBalanceFightTimes + PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.REFRESH_BALANCE_FIGHT_TIMES_BUYTIMES) - PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.REFRESH_BALANCE_FIGHT_TIMES_USETIMES);
        if (refreshMaxNumber > 0)
        {
            // With free refreshes left the button shows the free count and a white free label
            // instead of a price.
            lblFreeTime.text = GameMessage.GetLang("$Win_BalanceArenaFreeRefresh", refreshMaxNumber);
            lblRefreshCost.text = GameMessage.GetLang("$Win_GuildGuildWoship_Free");
            lblRefreshCost.color = Color.white;
        }
        else
        {
            // Reloads the VIP row before pricing so the cache is current.
            refVip = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel);
            var refreshBalanceFightCanBuy = refVip.RefreshBalanceFightCanBuy;
            var refreshAlreadyBuyNumber = PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.REFRESH_BALANCE_FIGHT_TIMES_BUYTIMES);
            // The price row is chosen by how many refreshes were already bought today, so each
            // purchase moves to the next row.
            var refreshCost = RefCrystalPrice.GetRefCrystalPrice(refreshAlreadyBuyNumber).BuyBalanceRefesh;
            lblRefreshCost.text = refreshCost.ToString();
            // The price turns red when it is more than the player's crystal.
            lblRefreshCost.color = refreshCost > PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal ? Color.red : Color.white;
        }
        // Hiding this label when no free refresh is left also hides the refresh count text, since
        // both fields share it.
        lblFreeTime.gameObject.SetActive(refreshMaxNumber > 0);
    }

    /// <summary>
    /// 打开队伍及禁用设置
    /// </summary>
    void OnOpenBanWindow()
    {
        // Opens the team and ban editor on the player's defense team.
        BaseWindowWrapper<BalanceArenaBanWindow>.instance.OpenTeamWindow(TeamType.Balance, PluginSingleton<BalanceArenaMgr>.Instance.myInfo.defendTeam);
    }
    /// <summary>
    /// 购买挑战次数
    /// </summary>
    public void OnBuyChallengeTimes()
    {
        // Same day and week settlement guards as the other arena actions.
        if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
        {
            GameMessage.ShowMessage("Balance_Truce");
            return;
        }
        if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), ()=>{
                OnReturn();
            });
            return;
        }
        // Uses the cached refVip, so the VIP level is the one read at the last panel redraw.
        var balanceFightCanBuy = refVip.DailyBalanceFightCanBuy;
        var balanceFightAlreadyBuy = PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.BALANCE_FIGHT_TIMES_BUYTIMES);
        // Price row is chosen by fights already bought today, for example 0 bought reads row 0.
        var price = RefCrystalPrice.GetRefCrystalPrice(balanceFightAlreadyBuy).BuyBalanceFight;
        // A cap of -1 passes for any bought count, so it acts as no limit; otherwise buying is
        // allowed while bought is below the cap.
        if (balanceFightCanBuy == -1 || balanceFightCanBuy > balanceFightAlreadyBuy)
        {
            // The prompt shows the price and, on the next line, how many were already bought.
            var tipsText = GameMessage.GetLang("$balanceArenaCallangeCount",price) + '\n'
                           + GameMessage.GetLang("$alreadybuycount",balanceFightAlreadyBuy);
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(tipsText,
                () => {
                    // The crystal check runs only after the player confirms, and the request
                    // always asks for one fight.
                    if(ItemMgr.CheckItemCount(PrizeType.Crystal,price,0))
                    {
                        PluginSingleton<BalanceArenaMgr>.Instance.OnC2110_Balance_BuyFightTimes(1);
                    }
                },
                UnityEngineExtends.DoNothing);
        }
        else if(!refVip.IsMaxLv)
        {
            // When the cap is reached below max VIP, the prompt quotes the next level's allowance
            // and its OK action opens the crystal shop with the resource bar.
            var vipRefVIP = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel+1);
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("BalanceArena_OpenSmallTimeVipUpTip", vipRefVIP.VIPLevel, vipRefVIP.DailyBalanceFightCanBuy),
                GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), UnityEngineExtends.DoNothing, 
                ()=>{WindowManager.Instance.OpenAndRecordAllOpen<ShopBuyCrystalWindow>(BaseWindowWrapper<ShopBuyCrystalWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance);});
        }
        else
        {
            // At max VIP with the cap reached, only a notice is shown.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_FightBoughtTimes_Max"));       
        }
    }
    /// <summary>
    /// 刷新对手
    /// </summary>
    void OnRefreshEnemy()
    {
        // Same day and week settlement guards as the other arena actions.
        if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
        {
            GameMessage.ShowMessage("Balance_Truce");
            return;
        }
        if(PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), ()=>{
                OnReturn();
            });
            return;
        }
        // Remaining free refreshes use the cached refVip plus bought minus used, as in
        // OnSetRefreshPrice.
        var refreshMaxNumber = refVip.RefreshBalanceFightTimes + PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.REFRESH_BALANCE_FIGHT_TIMES_BUYTIMES) - PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.REFRESH_BALANCE_FIGHT_TIMES_USETIMES);
        if (refreshMaxNumber > 0)
        {
            // A free refresh sends the refresh-opponent request directly; the reply reaches
            // S210a_Balance_RefreshOpponent.
            PluginSingleton<BalanceArenaMgr>.Instance.OnC210a_Balance_RefreshOpponent();
        }
        else
        {
            refVip = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel);
            var refreshBalanceFightCanBuy = refVip.RefreshBalanceFightCanBuy;
            var refreshAlreadyBuyNumber = PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.REFRESH_BALANCE_FIGHT_TIMES_BUYTIMES);
            var refreshCost = RefCrystalPrice.GetRefCrystalPrice(refreshAlreadyBuyNumber).BuyBalanceRefesh;
            // A paid refresh asks no confirmation: if under the cap and crystal suffices, it buys
            // one refresh, and S210e_Balance_RefreshBuyTimes then sends the refresh itself.
            if (refreshBalanceFightCanBuy == -1 || refreshBalanceFightCanBuy > refreshAlreadyBuyNumber)
            {
                if(ItemMgr.CheckItemCount(PrizeType.Crystal,refreshCost,0))
                {
                    PluginSingleton<BalanceArenaMgr>.Instance.OnC210e_Balance_RefreshBuyTimes(1);
                }
            }
            else if(!refVip.IsMaxLv)
            {
                // When the cap is reached below max VIP, the prompt quotes the next level's
                // refresh allowance and its OK action opens the crystal shop.
                var vipRefVIP = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel+1);
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("BalanceArena_OpenSmallTimeVipUpTip", vipRefVIP.VIPLevel, vipRefVIP.RefreshBalanceFightCanBuy),
                GameMessage.GetLang("Cancel"), GameMessage.GetLang("OK"), UnityEngineExtends.DoNothing, 
                ()=>{WindowManager.Instance.OpenAndRecordAllOpen<ShopBuyCrystalWindow>(BaseWindowWrapper<ShopBuyCrystalWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance);});
            }
            else
            {
                // At max VIP with the cap reached, only a notice is shown and nothing is sent.
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_FightBoughtTimes_Max"));       
            }
        }
    }
}
