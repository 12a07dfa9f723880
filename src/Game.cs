/*
 * Sets up and tears down the client's game-side managers, and runs the steps from the server's
 * role list to the first city window. Init starts each listed manager and registers the role-list
 * handler, adding two logout handlers when VersionMgr.krKaKao is set; Clear mirrors this. When the
 * role list arrives with roles, OnGetRoleList loads player info, sets the session code and sends a
 * first batch of data requests. With krKaKao it then waits on the logout-check handlers; otherwise
 * it starts CheckEnterCity. CheckEnterCity waits for guide data, may detour through the download
 * window, and ends in EnterCityEquireSend, which opens the first window and sends a second batch.
 */
using System;
using core;
using core.ProtoEnum;
using c2g;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A singleton whose only state lives in the managers it drives; the three packet handlers are
/// instance methods, so the same instance must be used for Init and Clear for unregistering to find
/// them.
/// </summary>
public class Game : Singleton<Game>
{
    /// <summary>
    /// Runs once per game session before any server traffic is handled here. Each manager's setup
    /// runs in the listed order, CrystalNotify is started through BeginNotification instead of
    /// Init, and the packet handlers are registered only after the managers they call into exist.
    /// </summary>
    public void Init()    //初始化游戏方法
    {
        Singleton<LocalAssetHandleMgr>.Instance.Init();
        PluginSingleton<GameSettingMgr>.Instance.Init();
        PluginSingleton<QualitySetting>.Instance.Init();
        Singleton<LoginMgr>.Instance.Init();
        Singleton<DungeonCreatMgr>.Instance.Init();
        PluginSingleton<LevelMgr>.Instance.Init();
        Singleton<BossLevelMgr>.Instance.Init();
        PluginSingleton<CardTeamMgr>.Instance.Init();
        PluginSingleton<CardListMgr>.Instance.Init();
        PluginSingleton<PlayerInforMgr>.Instance.Init();
        Singleton<AccountMgr>.Instance.Init();
        Singleton<ArenaMgr>.Instance.Init();
        Singleton<LotteryMgr>.Instance.Init();
        Singleton<CombatMgr>.Instance.Init();
        Singleton<MailMgr>.Instance.Init();
        PluginSingleton<DailyRefreshValueMgr>.Instance.Init();
        PluginSingleton<FriendMgr>.Instance.Init();
        PluginSingleton<ItemMgr>.Instance.Init();
        PluginSingleton<CardManualMgr>.Instance.Init();
        PluginSingleton<ShopMarketMgr>.Instance.Init();
        PluginSingleton<ActivityMgr>.Instance.Init();
        PluginSingleton<ChallengeMgr>.Instance.Init();
        PluginSingleton<GameMessage>.Instance.Init();
        PluginSingleton<EndlessLevelMgr>.Instance.Init();
        Singleton<ElementLevelMgr>.Instance.Init();
        Singleton<TaskMgr>.Instance.Init();
        Singleton<AchivementMgr>.Instance.Init();
        Singleton<WorldBossMgr>.Instance.Init();
        Singleton<ChatMgr>.Instance.Init();
        Singleton<GameGuideMgr>.Instance.Init();
        Singleton<RecyleMgr>.Instance.Init();
        PluginSingleton<FilterWord>.Instance.Init();
        Singleton<StorylineMgr>.Instance.Init();
        Singleton<SkyArenaMgr>.Instance.Init();
        Singleton<ArenaCombatMgr>.Instance.Init();

        Singleton<ShopBuyCrystalMgr>.Instance.Init();
        Singleton<OtherPlayerMgr>.Instance.Init();
        Singleton<OnlineRewardMgr>.Instance.Init();

        PluginSingleton<GuildMgr>.Instance.Init();
        PluginSingleton<FriendMercenaryMgr>.Instance.Init();
        PluginSingleton<CallFriendMgr>.Instance.Init();
        Singleton<ArenaChestsMgr>.Instance.Init();
        Singleton<KrLimitBagMgr>.Instance.Init();

        Singleton<ServerConstMgr>.Instance.Init();
        PluginSingleton<GuildDungeonMgr>.Instance.Init();
        PluginSingleton<GuildMercenaryMgr>.Instance.Init();
        PluginSingleton<GuildDonateMgr>.Instance.Init();
        PluginSingleton<GuildTDMgr>.Instance.Init();
        PluginSingleton<GuildWarMgr>.Instance.Init();

        Singleton<ChampionshipMgr>.Instance.Init();
        PluginSingleton<TreasureKingMgr>.Instance.Init();

        PluginSingleton<CrystalNotify>.Instance.BeginNotification();
        PluginSingleton<LadderArenaMgr>.Instance.Init();

        // Code pair (2, 1) routes the role-list reply to OnGetRoleList; Clear removes it with the
        // same pair and method, which works because delegates built from the same instance method
        // compare equal.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 1, OnGetRoleList, true);

        //卡卡
        if (PluginSingleton<VersionMgr>.Instance.krKaKao)
        {
            // Both logout codes are registered only under krKaKao, and Clear repeats the same flag
            // check so the removals match these registrations.
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(1, 145, OnKaKaoCheckLogout, false);
            PluginSingleton<ProtolHandler>.Instance.RegisterHandler(1, 144, OnKaKaoLogout, false);
        }

        Singleton<HonorArenaMgr>.Instance.Init();
        Singleton<RankDataMgr>.Instance.Init();

        PluginSingleton<GuardianMgr>.Instance.Init();
        PluginSingleton<GuildFinalMgr>.Instance.Init();

        PluginSingleton<RichRiskMgr>.Instance.Init();
        Singleton<ActivityTowerMgr>.Instance.Init();
        PluginSingleton<ThreeMatchGemMgr>.Instance.Init();

        PluginSingleton<MazeMgr>.Instance.Init();
        PluginSingleton<HallowMgr>.Instance.Init();
        PluginSingleton<AdventureMineMgr>.Instance.Init();

        PluginSingleton<BalanceArenaMgr>.Instance.Init();
    }

	/// <summary>
	/// Counterpart of Init, called before a fresh Init, for example on re-login. GameSettingMgr is
	/// released through Release rather than Clear, and the handlers removed here are the ones Init
	/// added.
	/// </summary>
	public void Clear()
    {
        Singleton<LocalAssetHandleMgr>.Instance.Clear();
        PluginSingleton<GameSettingMgr>.Instance.Release();
        PluginSingleton<QualitySetting>.Instance.Clear();
        Singleton<LoginMgr>.Instance.Clear();
        Singleton<DungeonCreatMgr>.Instance.Clear();
        PluginSingleton<LevelMgr>.Instance.Clear();
        Singleton<BossLevelMgr>.Instance.Clear();
        PluginSingleton<CardTeamMgr>.Instance.Clear();
        PluginSingleton<CardListMgr>.Instance.Clear();
        PluginSingleton<PlayerInforMgr>.Instance.Clear();
        Singleton<AccountMgr>.Instance.Clear();
        Singleton<ArenaMgr>.Instance.Clear();
        Singleton<LotteryMgr>.Instance.Clear();
        Singleton<CombatMgr>.Instance.Clear();
        Singleton<MailMgr>.Instance.Clear();
        PluginSingleton<DailyRefreshValueMgr>.Instance.Clear();
        PluginSingleton<FriendMgr>.Instance.Clear();
        PluginSingleton<ItemMgr>.Instance.Clear();
        PluginSingleton<CardManualMgr>.Instance.Clear();
        PluginSingleton<ShopMarketMgr>.Instance.Clear();
        PluginSingleton<ActivityMgr>.Instance.Clear();
        PluginSingleton<ChallengeMgr>.Instance.Clear();
        PluginSingleton<GameMessage>.Instance.Clear();
        PluginSingleton<EndlessLevelMgr>.Instance.Clear();
        Singleton<ElementLevelMgr>.Instance.Clear();
        Singleton<TaskMgr>.Instance.Clear();
        Singleton<AchivementMgr>.Instance.Clear();
        Singleton<WorldBossMgr>.Instance.Clear();
        Singleton<ChatMgr>.Instance.Clear();
        Singleton<GameGuideMgr>.Instance.Clear();
        Singleton<RecyleMgr>.Instance.Clear();
        PluginSingleton<FilterWord>.Instance.Clear();
        Singleton<StorylineMgr>.Instance.Clear();
        Singleton<ArenaCombatMgr>.Instance.Clear();
        Singleton<SkyArenaMgr>.Instance.Clear();
        Singleton<ShopBuyCrystalMgr>.Instance.Clear();
        Singleton<OtherPlayerMgr>.Instance.Clear();
        Singleton<OnlineRewardMgr>.Instance.Clear();

        PluginSingleton<GuildMgr>.Instance.Clear();
        PluginSingleton<FriendMercenaryMgr>.Instance.Clear();
        PluginSingleton<CallFriendMgr>.Instance.Clear();
        Singleton<ArenaChestsMgr>.Instance.Clear();
        Singleton<KrLimitBagMgr>.Instance.Clear();

        Singleton<ServerConstMgr>.Instance.Clear();
        PluginSingleton<GuildDungeonMgr>.Instance.Clear();
        PluginSingleton<GuildMercenaryMgr>.Instance.Clear();
        PluginSingleton<GuildDonateMgr>.Instance.Clear();
        PluginSingleton<GuildTDMgr>.Instance.Clear();
        PluginSingleton<GuildWarMgr>.Instance.Clear();

        Singleton<ChampionshipMgr>.Instance.Clear();
        PluginSingleton<TreasureKingMgr>.Instance.Clear();
        PluginSingleton<LadderArenaMgr>.Instance.Clear();

        
        // Uses the same (2, 1) pair and method as the registration in Init; a different pair would
        // leave OnGetRoleList attached and called again after the next Init.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 1, OnGetRoleList);

        //卡卡
        if (PluginSingleton<VersionMgr>.Instance.krKaKao)
        {
            PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(1, 145, OnKaKaoCheckLogout);
            PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(1, 144, OnKaKaoLogout);
        }

        Singleton<HonorArenaMgr>.Instance.Clear();
        Singleton<RankDataMgr>.Instance.Clear();
        PluginSingleton<GuardianMgr>.Instance.Clear();
        PluginSingleton<GuildFinalMgr>.Instance.Clear();
        PluginSingleton<RichRiskMgr>.Instance.Clear();
        Singleton<ActivityTowerMgr>.Instance.Clear();
        PluginSingleton<ThreeMatchGemMgr>.Instance.Clear();
        PluginSingleton<MazeMgr>.Instance.Clear();
        PluginSingleton<HallowMgr>.Instance.Clear();
        PluginSingleton<AdventureMineMgr>.Instance.Clear();
        PluginSingleton<BalanceArenaMgr>.Instance.Clear();
    }
    //--------------------------------------------------------------------
    /// <summary>
    /// 请求进入游戏
    /// </summary>
    void OnGetRoleList(CrystalNetClient.NetworkPacket _packet)
    {
        // Three outcomes follow from this reply: success with roles enters the game, success with
        // no roles goes to character creation, and a failed reply matches neither branch and does
        // nothing here.
        S_RoleList.data _recvPacket = _packet.GetPacketData<S_RoleList.data>();
        if (_recvPacket.success && 0 < _recvPacket.roles.Count)//是否从服务器登录
        {
			// Push and advertising ids are registered only when their VersionMgr switches are on;
			// both helpers read their value from ThirdPlatformMgr.getSDKConfig.
			if(PluginSingleton<VersionMgr>.Instance.opengcm)
			{
				Send_C0c7f_RegGCMID();
			}

            if (PluginSingleton<VersionMgr>.Instance.biAndroidAdId)
            {
                Send_C0c7e_RegAdId();
            }
            // Each role is handed to playerInfo.SetData in list order, and every later step reads
            // playerInfo, so the id, level and name used below are whatever it holds after the
            // last call.
            foreach (RoleInfo.data data in _recvPacket.roles)//设置角色ID
            {
                PluginSingleton<PlayerInforMgr>.Instance.playerInfo.SetData(data);
            }
            // Keeps the last nine decimal digits of the player id so the value fits an int; for
            // example id 12345678901 gives 12345678901 % 1000000000 = 345678901.
            Session.encryptCopde = (int)(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id % 1000000000);
            //根据魔女级子开启功能
            PluginSingleton<UnlockFunctionMgr>.Instance.Init(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel);

            // CheckEnterCity polls this flag, so it is reset before the guide request goes out;
            // otherwise a true value left from an earlier login would let the coroutine go ahead
            // before fresh guide data arrives.
            Singleton<GameGuideMgr>.Instance.isRevGuideData = false;
            Singleton<GameGuideMgr>.Instance.Send_RequireGuideData();            //获取引导信息

            Singleton<ShopBuyCrystalMgr>.Instance.Send_RequireStoreGoodsList();  //炼金屋商品列表
            // The dream-gift panel request is sent only when the fuwenxunbao function is ready or
            // unlocked at the team level just passed to UnlockFunctionMgr.Init.
            if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.fuwenxunbao, false))
            {
                PluginSingleton<ActivityMgr>.Instance.Send_C0cfb_DreamGiftPanel();
            }
            //游戏设置（具体分类参考CommonDefine 中的eGameSetting定义，其中前3位一定要从0开始，必须按顺序发送）
            PluginSingleton<GameSettingMgr>.Instance.SendUpdateClientData(GameSettingMgr.eGameSetting.ANDROID_GOOGLEPLAY_PAY, System.DateTime.Now.ToFileTime().ToString());
            // The update call just above stores DateTime.Now as a FileTime string, a count of
            // 100-nanosecond ticks since 1601 in UTC, before the three setting requests that must
            // follow in this order.
            PluginSingleton<GameSettingMgr>.Instance.SendRequestClientData(GameSettingMgr.eGameSetting.SOUND_SETTING);
            PluginSingleton<GameSettingMgr>.Instance.SendRequestClientData(GameSettingMgr.eGameSetting.GRAPHIC_SETTING);

            //降低顺序不用发第三个设置，具体设置发送的时候必须按上面顺序，不然会导致设置读取错误
            PluginSingleton<GameSettingMgr>.Instance.SendRequestClientData(GameSettingMgr.eGameSetting.CLIENT_DATA);

            PluginSingleton<CardListMgr>.Instance.Send_RequireCardList();        //卡牌列表

            Singleton<MailMgr>.Instance.Send_LoadMailList();                     //邮件列表
            PluginSingleton<DailyRefreshValueMgr>.Instance.Send_QuerySpecialMoneyRefreshInfo(MoneyRefreshType.god);   //时装监狱
            PluginSingleton<ActivityMgr>.Instance.Send_LoadSacrificeList();       //活动列表
            PluginSingleton<ActivityMgr>.Instance.Send_LoadSignInInfo();          //请求签到信息
            PluginSingleton<ActivityMgr>.Instance.RequestLoginPrizeInfo();        //请求登录领奖信息
            Singleton<LotteryMgr>.Instance.Send_RequireDrawCardInfo();            //请求抽卡信息
            PluginSingleton<ChallengeMgr>.Instance.Query_TrialInfo();             //查询试炼信息

            PluginSingleton<EndlessLevelMgr>.Instance.Send_QueryEndlessInfo();    //查询无尽之塔信息
            Singleton<TaskMgr>.Instance.Send_C0246_LoadTaskList();                //任务列表
            Singleton<AchivementMgr>.Instance.Send_C0249_LoadAchieveList();       //成就列表
            Singleton<AchivementMgr>.Instance.Send_C024b_LoadAchievePrizeList();  //成就积分领奖列表
            Singleton<AchivementMgr>.Instance.Send_C024e_LoadAchievePrizeLogList();//成就积分领奖记录
            PluginSingleton<ActivityMgr>.Instance.Send_RequireLevelReward();       //请求等级
            // The guild request is sent only when VersionMgr.openGuild is set.
            if (PluginSingleton<VersionMgr>.Instance.openGuild)
            {
                PluginSingleton<GuildMgr>.Instance.Send_RequireGuildInfo();            //请求公会信息
            }
            PluginSingleton<HallowMgr>.Instance.Send_C2001_HallowProgressList();

            // The tower query is sent only when ActivityMgr reports an icon for the mofa activity,
            // that is any show type other than eIST_No.
            if (PluginSingleton<ActivityMgr>.Instance.GetIconShowType(ActivityType.mofa) != IconShowType.eIST_No)
            {
                Singleton<ActivityTowerMgr>.Instance.Send_QueryTowerInfo();              //魔法塔信息
            }
            PluginSingleton<DailyRefreshValueMgr>.Instance.Send_C0401_AllRefreshDailyValue();//请求折扣信息

			Singleton<BossLevelMgr>.Instance.Send_RequireBossLevelList();                              //头目副本列表
            Singleton<BossLevelMgr>.Instance.Send_RequireBossPrizeList();                              //战勋信息
            Singleton<WorldBossMgr>.Instance.Send_C1621_WorldBossDamageRewardPanel();                  //世界boss伤害排行

            PluginSingleton<LevelMgr>.Instance.Send_LevelProgressList();                               //副本列表

            PluginSingleton<GameSettingMgr>.Instance.Send_GetPlayerBorderList();                       //边框

            PluginSingleton<LadderArenaMgr>.Instance.Send_QueryLadderArenaInfo();                      // 请求天梯竞技场信息              

            PluginSingleton<GuardianMgr>.Instance.Send_QueryGuardianInfo();                            //救援英雄信息

            Singleton<ChatMgr>.Instance.Send_RequirePrivateHistory();                                  //请求个人聊天信息

            Singleton<ChatMgr>.Instance.Send_GetLatestChatMsg(); 

            Singleton<ChampionshipMgr>.Instance.Send_C1524_JinBiaoSaiAutoFightDetail();

            PluginSingleton<ThreeMatchGemMgr>.Instance.Send_C1760_Puzzle_ReqInfo();                    //预充消消乐

            Singleton<LoginMgr>.Instance.Send_AccountBindInfo();                                      //请求账户绑定信息

            PluginSingleton<BalanceArenaMgr>.Instance.OnC2101_Balance_OpponentInfo();                 //请求推荐对手列表
            // The team-info request takes the player's own id, so it depends on the role data set
            // above.
            PluginSingleton<BalanceArenaMgr>.Instance.OnC2103_Balance_TeamInfo(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id); //玩家竞技场信息
            PluginSingleton<BalanceArenaMgr>.Instance.OnC2112_Balance_RevengeInfo();                  //请求复仇对手列表
            PluginSingleton<BalanceArenaMgr>.Instance.OnC2117_Balance_DrawCardInfo();                 //请求点券抽卡信息
            PluginSingleton<BalanceArenaMgr>.Instance.OnC2119_Balance_FunctionStatus();               //请求时装强化是否开放
            PluginSingleton<BalanceArenaMgr>.Instance.OnC2102_Balance_HeroInfo();                     //请求英雄信息

            PluginSingleton<BalanceArenaMgr>.Instance.OnC2109_Balance_FightReviews();                 //请求战报信息


            // With krKaKao set, the city is not entered yet: the C0191 reply reaches
            // OnKaKaoCheckLogout, which either starts CheckEnterCity or asks about reusing the
            // account. Without krKaKao the coroutine starts at once.
            if (PluginSingleton<VersionMgr>.Instance.krKaKao)
            {
                Launch.session.Send(make_C0191_KaKaoCheckLogout.Make());                              //卡卡查询账户状态()
            }
            else
            {
                CoDelegator.Coroutine(CheckEnterCity());
            }
        }
        else if (_recvPacket.success && _recvPacket.roles.Count == 0)
        {
            // A successful empty role list means no character exists yet, so the
            // character-creation stage is loaded instead of requesting game data.
            Singleton<StageMgr>.Instance.LoadStage(GameStage.CreateTeamStageID, "CharacterCreationScene", false);//跳到创建魔女界面

        }
    }
    /// <summary>
    /// Coroutine run through CoDelegator. It yields null each pass until the guide reply sets
    /// isRevGuideData, then sends the enter-city step exactly once, either directly or after the
    /// download window continues.
    /// </summary>
    IEnumerator CheckEnterCity()
    {
        while(!Singleton<GameGuideMgr>.Instance.isRevGuideData)
        {
            yield return null;
        }
        // The download detour applies only once the guide whose id is
        // GeneralDefine.StartDownLoadGuildId is finished or is the current guide; CurGuide is
        // null-checked before its ID is read.
        if(Singleton<GameGuideMgr>.Instance.AlreadyGuide(PluginSingleton<GeneralDefine>.Instance.StartDownLoadGuildId)
            || (Singleton<GameGuideMgr>.Instance.CurGuide != null && Singleton<GameGuideMgr>.Instance.CurGuide.ID == PluginSingleton<GeneralDefine>.Instance.StartDownLoadGuildId))
        {
            // With delayed downloads pending, the window opens first and its continuation sends
            // EnterCityEquireSend; yield break stops the direct send below so the step does not
            // run twice.
            if(PluginSingleton<DownloadMgr>.Instance.delayDownLoadList.Count > 0)
            {
                BaseWindowWrapper<DownLoadWindow>.instance.ContinueOpen(() => Send.SendMsg(SendType.Restrict, new Action(EnterCityEquireSend)));
                yield break;
            }
        }
        Send.SendMsg(SendType.Restrict, new Action(EnterCityEquireSend));   //调到城市界面
    }
    /// <summary>
    /// Final step of entering the game, run through Send.SendMsg with SendType.Restrict. It picks
    /// the first window, sends a second batch of data requests, and reports a statistics line to
    /// the third-party platform.
    /// </summary>
    void EnterCityEquireSend()
    {
        // The sign-in window opens only when all three hold: not signed today, not inside a guide
        // group, and ActiveButton ready or unlocked; any other case opens the main window.
        if (!PluginSingleton<ActivityMgr>.Instance.signedToday && !Singleton<GameGuideMgr>.Instance.inGuideGroup && PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ActiveButton, false))
        {
            DefaultOpen.OpenSigninWindow();
        }
        else
        {

            DefaultOpen.OpenMainWindow();
        }

        PluginSingleton<ShopMarketMgr>.Instance.QueryShopMarket();                     //查询商店信息

        Singleton<ArenaMgr>.Instance.Send_RequirePlayerArenaInfo();//玩家竞技场
        PluginSingleton<LevelMgr>.Instance.Send_ReceiveStarRewardList();//副本星星宝箱
        PluginSingleton<ItemMgr>.Instance.Send_RequireItemList();//物品列表
        PluginSingleton<ItemMgr>.Instance.Send_RequireEquipchipList();//装备碎片列表
        PluginSingleton<ItemMgr>.Instance.Send_RuneList();//符文列表
        PluginSingleton<ItemMgr>.Instance.Send_RequireEquipList();//装备列表
        PluginSingleton<ItemMgr>.Instance.Send_C1601_GetSignetInfo();// 纹章列表
        PluginSingleton<ItemMgr>.Instance.Send_C1602_GetGemInfo();// 辉光之宝石信息
        PluginSingleton<ItemMgr>.Instance.Send_RequireCardchipList();//卡牌碎片列表
        PluginSingleton<ItemMgr>.Instance.Send_C11b0_PetChipList();// 宠物碎片列表

        PluginSingleton<FriendMgr>.Instance.Send_FriendList();//请求好友列表

        //卡卡
        if (PluginSingleton<VersionMgr>.Instance.krKaKao)
        {
            // Under krKaKao a new KaKaoInviteInfo replaces the previous one before the two SDK
            // config calls, so invite data from an earlier session is not carried over.
            PluginSingleton<FriendMgr>.Instance.kakaoInviteInfo = new KaKaoInviteInfo();
            //请求好友邀请
            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("26_7");
            PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("26_6");
        }
        PluginSingleton<FriendMgr>.Instance.Send_FriendRequestList();//好友请求列表
        Singleton<ClientVersionMgr>.Instance.Send_C0106_SendLoginMessage();//查询版本更新
        PluginSingleton<FriendMercenaryMgr>.Instance.SendQueryCommissionInfo();        //查询雇佣信息
        PluginSingleton<CardManualMgr>.Instance.Send_LoadManualData();    //请求图鉴数据
        Singleton<ServerConstMgr>.Instance.Send_QueryDBConst();           //请求DBConst
        PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(TeamType.Normal);//请求卡组数据


        Singleton<WorldBossMgr>.Instance.Send_QueryWorldBossInfo();     //请求世界nBoss信息

        Singleton<ElementLevelMgr>.Instance.Send_C0560_QueryElemLevelInfo();            //请求元素副本信息
        PluginSingleton<GuildTDMgr>.Instance.Send_C1210_GuildTDInfo();  //请求公会防守信息,否则打开界面可能卡
        PluginSingleton<GuildTDMgr>.Instance.Send_C121d_GuildTD_GarrisonCards();// 请求公会防守部署信息
        PluginSingleton<ActivityMgr>.Instance.Send_C0cb0_FateDrawInfo();// 请求命运召唤信息


        // Extra team requests depend on unlocks: the CrystalNestSelfTeam team needs tianxiaoying,
        // and the two sevenDayTower teams need xinyuansi.
        if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.tianxiaoying, false))
        {
            PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(TeamType.CrystalNestSelfTeam);//请求卡组数据
        }

        if (PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.xinyuansi, false))
        {
            PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(TeamType.sevenDayTowerUpTeam);//无限塔上阵队伍
            PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(TeamType.sevenDayTowerDownTeam);  //无限塔下阵队伍
        }

		PluginSingleton<RichRiskMgr>.Instance.Send_GetMoveInfo();                                  //请求极地大冒险地图数据
		PluginSingleton<MazeMgr>.Instance.Send_C1905_SearchLevel_PlayerInfo(); //请求迷宫数据

		// Builds one semicolon-separated line with a leading 8 and nine fields in this order: user
		// id, selected server, server name, player id, player name, team level, guild name,
		// crystal, VIP level; for example 8;u1;3;S3;1001;Ann;20;G;500;2.
		string infoStr = string.Format("8;{0};{1};{2};{3};{4};{5};{6};{7};{8}",
			Singleton<Account_ThirdPlatform>.Instance.UserID ,Singleton<LoginMgr>.Instance.selectServer, Singleton<LoginMgr>.Instance.serverName,
			PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.name, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel,
			PluginSingleton<GuildMgr>.Instance.guildInfo.name, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.vipLevel.VIPLevel);
		PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface(infoStr);
	}

    /// <summary>
    /// Handles the reply to C0191. On success with isLogout, the player chooses between reusing the
    /// account and logging in again; on success without it the city is entered; a failed reply does
    /// nothing.
    /// </summary>
    void OnKaKaoCheckLogout(CrystalNetClient.NetworkPacket _msg)
    {
        S_KaKaoCheckLogout.data recvPacket = _msg.GetPacketData<S_KaKaoCheckLogout.data>();
        if (recvPacket.success)
        {
            // Accepting sends C0190 with 2, whose reply reaches OnKaKaoLogout and enters the city.
            // Cancelling clears the local KOKR_COPYRIGHT_SHOWED flag, restarts login through
            // LoginMgr and makes an SDK config call.
            if (recvPacket.isLogout)
            {
                //重用账户
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("kakaoAccountResume"),
                    (() =>
                    {
                        //接受>>连接游戏服和LoginKaKao
                        Launch.session.Send(make_C0190_KaKaoLogout.Make(2));
                    }),
                     (() =>
                     {
                        //取消(不允许重用)
                        LocalSave.SetBool("KOKR_COPYRIGHT_SHOWED", false);                   //弹出卡卡协议
                        Singleton<LoginMgr>.Instance.StartLogin();                              //重新登录
                        //卡卡sdk--------------------------------(卡卡游戏注销)-------切回登录-----------------------------------
                        PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("26_2");
                     }), false);

            }
            else
            {
                CoDelegator.Coroutine(CheckEnterCity());                                        //进入游戏
            }
        }
    }
    /// <summary>
    /// Second half of the account-reuse path: only a successful reply whose type is 2, the value
    /// sent when reuse is accepted, starts CheckEnterCity; any other reply leaves the player where
    /// they are.
    /// </summary>
    void OnKaKaoLogout(CrystalNetClient.NetworkPacket _msg)
    {
        S_KaKaoLogout.data recvPacket = _msg.GetPacketData<S_KaKaoLogout.data>();
        if (recvPacket.success && recvPacket.type == 2)
        {
            CoDelegator.Coroutine(CheckEnterCity());                                        //进入游戏
        }
    }
    /// <summary>
    /// GCM推送
    /// </summary>
    public void Send_C0c7f_RegGCMID()
    {

        // The push id comes from getSDKConfig; a null result sends nothing, and a non-null one is
        // sent with null as the first argument and android as the third.
        string regId = PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("5");
        if (regId != null)
        {
            Session.session.Send(make_C0c7f_regPlayerPushInfo.Make(null, regId, "android"));
        }
    }
    /// <summary>
    /// 发送广告ID
    /// </summary>
    public void Send_C0c7e_RegAdId()
    {
        // The advertising id from getSDKConfig is logged and then sent as returned.
        string advertisingId = PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig("39");
        UnityEngine.Debug.Log("Send_C0c7e_RegAdId" + advertisingId);
        Launch.session.Send(make_C0c7e_regAndroidAdId.Make(advertisingId));
    }
}
