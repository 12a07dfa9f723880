/*
 * Holds the static entry points that open the game's feature windows and purchase prompts. Most
 * entry points follow one pattern: ask UnlockFunctionMgr whether the feature is ready or unlocked
 * and return silently if not, then open the window through its wrapper or through
 * WindowManager.OpenAndRecordAllOpen, usually together with PlayerResourceBarWindow. Some entry
 * points first send a server request and register a one-shot EventDelegate callback on the owning
 * manager, so the window opens only after the reply arrives. Others check capacity limits, season,
 * stage or membership state first and show a tip instead of the window. The final region builds
 * crystal-purchase confirmation prompts whose confirm callbacks check the player's crystals before
 * sending the purchase request.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using config;
using core;
using ISdkAgent;
using ISdkAgent.iOS_SDK;

/// <summary>
/// Only static members, so a caller can open a feature without holding any window reference; any
/// window state lives in the BaseWindowWrapper instances and the managers.
/// </summary>
public static class DefaultOpen
{
    static EventDelegate.Callback OnOpenActivitiesCallBack;
    /// <summary>
    /// The parameterless overload picks AdventureType.Ordinary and goes through the typed overload,
    /// so it still gets the RiskLevel unlock check.
    /// </summary>
    public static void OpenRiskLevelWindow()
    {
        OpenRiskLevelWindow(AdventureType.Ordinary);
    }
    //打开指定章节
    public static void OpenRiskLevelWindow(AdventureType _type)
    {
        // Every gated method here returns without opening anything when this check fails; whatever
        // the player sees in that case is left to UnlockFunctionMgr.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.RiskLevel))
            return;
        // The wrapper's own open method is used rather than WindowManager, and it receives the
        // adventure type so the window can show the matching chapter set.
        BaseWindowWrapper<RiskLevelsWindow>.instance.OpenRiskLevelWindow(_type);
    }
    //打开挑战主界面
    public static void OpenChallengeWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Challenge))
            return;
        // Both the challenge window and the resource bar are handed to WindowManager in one call,
        // so the bar opens alongside the screen.
        WindowManager.Instance.OpenAndRecordAllOpen<ChallengeWindow>(BaseWindowWrapper<ChallengeWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //定时竞技场
    public static void OpenArenaSelectWindow()
    {
        // The timed arena selection is gated by UnlockType.PVP, while OpenPvpWindow below uses
        // UnlockType.ArenaPVP; the two gates are independent.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.PVP))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaSelectWindow>(BaseWindowWrapper<ArenaSelectWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //pvp
    public static void OpenPvpWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ArenaPVP))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<ArenaPrepareWindow>(BaseWindowWrapper<ArenaPrepareWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    public static void OnGameFriendWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Friend))
            return;
        // A window message of type RHDHD with argument 0 is broadcast before the friends window
        // opens, whichever tab is chosen below.
        WinMsg.SendMsg(WinMsgType.RHDHD, 0);
        // The krKaKao version flag picks the starting tab: the kakaofriend tab when set, the
        // ordinary Friend tab otherwise.
        if (PluginSingleton<VersionMgr>.Instance.krKaKao)
        {
            BaseWindowWrapper<FriendsWindow>.instance.OpenWindow(FriendsWindow.TabType.kakaofriend);
        }
        else
        {
            BaseWindowWrapper<FriendsWindow>.instance.OpenWindow(FriendsWindow.TabType.Friend);
        }
    }
    public static void OpenAddFriendWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Friend))
            return;
        // Shares the Friend gate with OnGameFriendWindow but goes straight to the AddFriend tab,
        // skipping the RHDHD message and the krKaKao branch.
        BaseWindowWrapper<FriendsWindow>.instance.OpenWindow(FriendsWindow.TabType.AddFriend);
    }
    public static void OpenAtlasWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Atlas))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<CardManualWindow>(BaseWindowWrapper<CardManualWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    public static void OpenBagWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Bag))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<BagWindow>(BaseWindowWrapper<BagWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //战备
    public static void OpenEquipWindow()
    {
        // After the unlock gate, the equipment screen is also refused when CardListMgr finds no
        // card able to wear equipment.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Equip))
            return;
        //判断有没有没有没穿够的卡 CardEquipLvLimit
        if (!PluginSingleton<CardListMgr>.Instance.CheckHasCardCanWearEquip())
        {
            // The localized format is filled with CardEquipLvLimit; if that limit were 20, the
            // placeholder in the tip would read 20.
            string tipStr = string.Format(GameMessage.GetLang("NeedHasCardReachLevelLimit"),
                PluginSingleton<GeneralDefine>.Instance.CardEquipLvLimit);
            // A white fade tip replaces the window, and the early return keeps EquipWindow closed.
            BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, tipStr);
            return;
        }
        BaseWindowWrapper<EquipWindow>.instance.OpenWindow();
    }
    //强化
    public static void OpenUpgradeWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Upgrade))
            return;
        // With no arguments the upgrade window opens on the card upgrade type with sid 0.
        BaseWindowWrapper<UpgradeWindow>.instance.OpenWindow(UpgradeType.type_card, 0);
    }
    /// <summary>
    /// _sid defaults to 0 and is passed unchanged with the type to UpgradeWindow.OpenWindow.
    /// </summary>
    public static void OpenUpgradeWindow(UpgradeType _type, long _sid = 0)
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Upgrade))
            return;

        BaseWindowWrapper<UpgradeWindow>.instance.OpenWindow(_type, _sid);
    }
    //英雄界面
    public static void OpenHeroWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Hero))
            return;

        // The hero screen opens through an event method on MainWindow instead of a wrapper of its
        // own, using CardDetailType.Hero by default.
        BaseWindowWrapper<MainWindow>.instance.OpenHeroWindowEvent(CardDetailType.Hero);
    }
    public static void OpenHeroWindow(CardDetailType _type)
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Hero))
            return;

        // Same Hero gate as the parameterless overload, with the caller choosing the detail type.
        BaseWindowWrapper<MainWindow>.instance.OpenHeroWindowEvent(_type);
    }
    //任务界面
    public static void OpenTaskWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Task))
            return;

        BaseWindowWrapper<MissionAndAchieveWindow>.instance.DefaultOpen();
    }
    //打开活动界面
    public static void OnOpenActivities()
    {
        // Activities share the ActiveButton gate with OpenActivityWindow,
        // OpenActivityWindowByProduct and OpenSigninWindow.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ActiveButton)) return;
        //判断是否超出最大英雄数量 是否超出最大装备数量 宝石限制 
        if (PluginSingleton<CardListMgr>.Instance.CheckLimitCard())
        {
            return;
        }
        if (PluginSingleton<ItemMgr>.Instance.CheckEquipLimit())
        {
            return;
        }
        if (PluginSingleton<ItemMgr>.Instance.CheckLimitGem())
        {
            return;
        }
        // Opened through the wrapper's static Open, so WindowManager does not record it here.
        BaseWindowWrapper<ActivityWindow>.Open();
    }
    public static void OpenActivityWindow(ActivityType _at, int _festivalID = 0)
    {
        // Unlike OnOpenActivities, this path checks the card and equipment limits but not the gem
        // limit.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ActiveButton)) return;
        //判断是否超出最大英雄数量 是否超出最大装备数量
        if (PluginSingleton<CardListMgr>.Instance.CheckLimitCard())
        {
            return;
        }
        if (PluginSingleton<ItemMgr>.Instance.CheckEquipLimit())
        {
            return;
        }

        // The window is opened first and the tab is chosen afterwards through OnOpenCallBack.
        BaseWindowWrapper<ActivityWindow>.Open();

        // The one-shot callback is added after Open is called and selects tab _at with _festivalID
        // (0 by default) when ActivityWindow invokes its OnOpenCallBack list.
        EventDelegate.Add(BaseWindowWrapper<ActivityWindow>.instance.OnOpenCallBack, () =>
        {
            BaseWindowWrapper<ActivityWindow>.instance.SetCurrentTab(_at, _festivalID);
        }, true);
    }


    //礼包打开活动窗口
    public static void OpenActivityWindowByProduct(ActivityType _at, int _festivalID = 0)
    {
        // Same gate and capacity checks as OpenActivityWindow; only the way the window is opened
        // differs.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ActiveButton)) return;
        //判断是否超出最大英雄数量 是否超出最大装备数量
        if (PluginSingleton<CardListMgr>.Instance.CheckLimitCard())
        {
            return;
        }
        if (PluginSingleton<ItemMgr>.Instance.CheckEquipLimit())
        {
            return;
        }

        // Here the window goes through WindowManager.OpenAndRecordAllOpen, alone and without the
        // resource bar, instead of the wrapper's Open.
        WindowManager.Instance.OpenAndRecordAllOpen<ActivityWindow>(BaseWindowWrapper<ActivityWindow>.instance);

        // Tab selection is again deferred to a one-shot OnOpenCallBack entry that captures _at and
        // _festivalID.
        EventDelegate.Add(BaseWindowWrapper<ActivityWindow>.instance.OnOpenCallBack, () =>
        {
            BaseWindowWrapper<ActivityWindow>.instance.SetCurrentTab(_at, _festivalID);
        }, true);
    }

    //商城
    public static void OpenMarketShopWindow()
    {
        // The default shop tab is MarketTab.Prop.
        OpenMarketShopWindow(MarketTab.Prop);
    }
    public static void OpenMarketShopWindow(StoreType _storeType)
    {
        // ShopMarketWindow.StoreTypeTo maps the store type to a tab, and the MarketTab overload
        // then applies the shop unlock gate, so all three overloads are gated.
        MarketTab type = ShopMarketWindow.StoreTypeTo(_storeType);
        OpenMarketShopWindow(type);
    }
    public static void OpenMarketShopWindow(MarketTab _type)
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.UT_MarketShop))
            return;

        BaseWindowWrapper<ShopMarketWindow>.instance.OpenShopMarket(_type);
    }
    //抽卡
    public static void OpenDivinationWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Gacha))
            return;
        // Draw-card info is requested first; DivinationWindow opens from a one-shot callback on
        // GetInfoCallback once LotteryMgr invokes it.
        Singleton<LotteryMgr>.Instance.Send_RequireDrawCardInfo();
        EventDelegate.Add(Singleton<LotteryMgr>.Instance.GetInfoCallback, BaseWindowWrapper<DivinationWindow>.instance.OpenDivinationWindow, true);
    }
    // 打开Boss挑战界面
    public static void OpenBossLevelWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BossLevel)) return;
        
        // The window is refused only when both BossCount and PrizeCount are zero or less; with
        // BossCount 0 and PrizeCount 1 it still opens.
        if (Singleton<BossLevelMgr>.Instance.BossCount <= 0 && Singleton<BossLevelMgr>.Instance.PrizeCount <= 0)
        {
            // Cancel does nothing, and GotoNow opens the ordinary adventure chapter window, which
            // applies its own RiskLevel unlock check.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                GameMessage.GetLang("NoneBossExist"),
                GameMessage.GetLang("Cancel"),
                GameMessage.GetLang("GotoNow"),
                UnityEngineExtends.DoNothing,
                () =>
                {
                    OpenRiskLevelWindow(AdventureType.Ordinary);
                }, false);
            return;
        }
        WindowManager.Instance.OpenAndRecordAllOpen<BossLevelWindow>(BaseWindowWrapper<BossLevelWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    //Dps大赛
    public static void OpenWorldBossWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.WorldBoss))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<WorldBossWindow>(BaseWindowWrapper<WorldBossWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //每日签到
    public static void OpenSigninWindow()
    {
        // This check passes an extra false argument, unlike the other ActiveButton checks in this
        // file.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ActiveButton, false))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<ActSignWindow>(BaseWindowWrapper<ActSignWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //英雄试炼
    public static void OpenTrialWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.TrialTask))
            return;
        // Trial selection opens with the resource bar after the TrialTask gate.
        WindowManager.Instance.OpenAndRecordAllOpen<TrialSelectWindow>(BaseWindowWrapper<TrialSelectWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    //塔防
    public static void OpenTDWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.TD))
            return;
        // The tower defence info window opens with the resource bar after the TD gate.
        WindowManager.Instance.OpenAndRecordAllOpen<TDInfoWindow>(BaseWindowWrapper<TDInfoWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenRichRiskWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.RichRisk))
        {
            return;
        }
        // The map is requested first; the static RichRiskWindow.OpenRichRiskWindow runs once when
        // GetMapCall fires.
        PluginSingleton<RichRiskMgr>.Instance.Send_GetRichRiskMap();
        EventDelegate.Add(PluginSingleton<RichRiskMgr>.Instance.GetMapCall, RichRiskWindow.OpenRichRiskWindow, true);
    }

    public static void OpenMazeWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Maze))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<SearchLevelWindow>(BaseWindowWrapper<SearchLevelWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenMazeRewardWindow()
    {
        // The maze reward window uses the same Maze gate as the maze window itself.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Maze))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<SearchLevelRewardWindow>(BaseWindowWrapper<SearchLevelRewardWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //矿场
    public static void OpenMineSelectWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Mine))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<MineSelectWindow>(BaseWindowWrapper<MineSelectWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    // LevelType.ClimbTower  主城打开爬塔
    public static void OpenClimbTowerWindow()
    {
        // Climb tower is gated by UnlockType.DreamLand.
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.DreamLand))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<ClimbTowerInforWindow>(BaseWindowWrapper<ClimbTowerInforWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //无尽战
    public static void OpenActivityTowerWindow()
    {
        // No UnlockFunctionMgr gate here: PlayerInforMgr checks the player level against the
        // ActivityTowerOpenLevel entry read from RefGeneral, and a false result stops the window.
        if (!PluginSingleton<PlayerInforMgr>.Instance.ChcekConsumeLevel(RefGeneral.GetIntValue("ActivityTowerOpenLevel", 0), true)) return;
        WindowManager.Instance.OpenAndRecordAllOpen<ClimbTowerInforJpWindow>(BaseWindowWrapper<ClimbTowerInforJpWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //无尽战
    public static void OpenEndlessPrepareWindow()
    {
        // Neither prepare window has an unlock check, and both open without the resource bar.
        WindowManager.Instance.OpenAndRecordAllOpen<ClimbTowerPrepareWindow>(BaseWindowWrapper<ClimbTowerPrepareWindow>.instance);
    }
    public static void OpenActivityTowerPrepareWindow()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<ClimbTowerPrepareEnWindow>(BaseWindowWrapper<ClimbTowerPrepareEnWindow>.instance);
    }
    //五行
    public static void OpenElementLevel()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ElementLevel))
            return;
        // The element level entry is also refused when the gem limit check reports true.
        if (PluginSingleton<ItemMgr>.Instance.CheckLimitGem())
        {
            return;
        }
        WindowManager.Instance.OpenAndRecordAllOpen<ElementSelectWindow>(BaseWindowWrapper<ElementSelectWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
    //消息
    public static void OpenMailWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Mail))
            return;
        // Mail opens through the wrapper's static Open after the Mail gate.
        BaseWindowWrapper<MailWindow>.Open();
    }

    public static void OpenChatWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Chat))
            return;

        // The parameterless chat overload is also the final step of the typed overload below.
        BaseWindowWrapper<ChatWindow>.Open();
    }

    /// <summary>
    /// The chat window is put on the requested channel before it opens, and the Chat gate is
    /// checked again by the parameterless call.
    /// </summary>
    public static void OpenChatWindow(core.ProtoEnum.ChatType _type, string _name)
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Chat))
            return;

        // Private chat switches to the conversation with _name; any other type only switches the
        // channel and ignores _name.
        if (_type == core.ProtoEnum.ChatType.Private)
        {
            BaseWindowWrapper<ChatWindow>.instance.SwitchToPrivateChat(_name);
        }
        else
        {
            BaseWindowWrapper<ChatWindow>.instance.SwitchChatType(_type);
        }

        OpenChatWindow();
    }

    //游戏设置界面
    public static void OpenGameSetWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Option))
            return;
        BaseWindowWrapper<SettingWindow>.Open();
    }

    //角色界面
    public static void OpenPlayerWindow()
    {
        // The player detail, team and main windows have no unlock gate.
        BaseWindowWrapper<PlayerDetialWindow>.Open();
    }

    public static void OpenNormalTeamWindow()
    {
        // Normal and arena teams open the same CardTeamWindow with different TeamType values.
        BaseWindowWrapper<CardTeamWindow>.instance.OpenTeamWindow(TeamType.Normal);
    }

    public static void OpenArenaTeamWindow()
    {
        BaseWindowWrapper<CardTeamWindow>.instance.OpenTeamWindow(TeamType.Arena);
    }

    private static void OpenTeamWindow(TeamType _type)
    {
        BaseWindowWrapper<CardTeamWindow>.instance.OpenTeamWindow(_type);
    }

    public static void OpenMainWindow()
    {
        // The main window opens together with the resource bar through WindowManager.
        WindowManager.Instance.OpenAndRecordAllOpen<MainWindow>(BaseWindowWrapper<MainWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenLevelPrepareWindow(int _levelId, RefUniformItem _uniformItem)
    {
        // If the lookup yields null, the overload below returns and nothing opens.
        RefLevel level = RefLevel.GetRefLevel(_levelId);
        OpenLevelPrepareWindow(level, _uniformItem);
    }

    public static void OpenLevelPrepareWindow(RefLevel _level, RefUniformItem _uniformItem)
    {
        if (null == _level)
            return;
        // Levels are gated by LevelMgr.IsOpenLevel rather than by UnlockFunctionMgr.
        if (!PluginSingleton<LevelMgr>.Instance.IsOpenLevel(_level))
            return;
        
        // The uniform item is passed through unchanged to the level info window.
        BaseWindowWrapper<LevelInfoWindow>.instance.OpenLevelInfoWindow(_level, _uniformItem);
    }

    public static void OpenRecyleWindow()
    {
        // With no argument the recycle window opens with Recyle_Type.None.
        OpenRecyleWindow(Recyle_Type.None);
    }

    public static void OpenRecyleWindow(Recyle_Type _type)
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Recycle))
            return;
        BaseWindowWrapper<RecyleWindow>.instance.DefaultOpen(_type);
    }

    public static void OpenGuardianWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Guardian))
            return;
        // The guardian window opens alone, without the resource bar.
        WindowManager.Instance.OpenAndRecordAllOpen<GuardianWindow>(BaseWindowWrapper<GuardianWindow>.instance);
    }


    public static void OpenSkyArenaWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ArenaSky))
            return;
        WindowManager.Instance.OpenAndRecordAllOpen<SkyArenaWindow>(BaseWindowWrapper<SkyArenaWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenHonorArenaWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.GloryArena))
            return;
        // InitOpenEvent runs on the window instance before it is opened through WindowManager.
        BaseWindowWrapper<HonorArenaWindow>.instance.InitOpenEvent();
        WindowManager.Instance.OpenAndRecordAllOpen<HonorArenaWindow>(BaseWindowWrapper<HonorArenaWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenHonorArenaFinalWindow() // 东海争霸赛
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.GloryArena))
            return;
        // The final window is prepared with InitOpenEvent and then opened together with the
        // resource bar.
        BaseWindowWrapper<HonorArenaFinalWindow>.instance.InitOpenEvent();
        WindowManager.Instance.OpenAndRecordAllOpen<HonorArenaFinalWindow>(
            BaseWindowWrapper<HonorArenaFinalWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenHonorArenaSelectWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.GloryArena))
            return;
        BaseWindowWrapper<HonorArenaFinalWindow>.instance.InitOpenEvent();
        // Shares the GloryArena gate with both honor arena entry points above.
        WindowManager.Instance.OpenAndRecordAllOpen<HonorArenaSelectWindow>(
            BaseWindowWrapper<HonorArenaSelectWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenLadderArenaWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.LadderArena))
            return;
        // A ladder season state of 0 shows a tooltip with null button labels and actions instead
        // of opening the arena.
        if (PluginSingleton<LadderArenaMgr>.Instance.ladderSeason.state == 0)
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                GameMessage.GetLang("$Win_WorldBoss_FightcEndTip"), null, null, false);
            return;
        }
        WindowManager.Instance.OpenAndRecordAllOpen<TeamArenaWindow>(
            BaseWindowWrapper<TeamArenaWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenGuildWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Guild))
            return;
        // Guild info is requested first; CheckGuildWindow runs once when GuildMgr invokes
        // GetInfoCallback, so its decision uses the fresh reply.
        PluginSingleton<GuildMgr>.Instance.Send_RequireGuildInfo();
        EventDelegate.Add(PluginSingleton<GuildMgr>.Instance.GetInfoCallback, CheckGuildWindow, true);
    }

    public static void OpenGuildShopWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Guild))
            return;

        // Same request-then-callback order as OpenGuildWindow, with the shop check running on the
        // reply.
        PluginSingleton<GuildMgr>.Instance.Send_RequireGuildInfo();
        EventDelegate.Add(PluginSingleton<GuildMgr>.Instance.GetInfoCallback, CheckGuildShopWindow, true);
    }

    /// <summary>
    /// A guildInfo.sid of 0 is treated as not being in a guild: the query window opens only when
    /// surplusTime is 0 or less, otherwise a message shows the remaining time formatted by
    /// SecondsToTime_Twe.
    /// </summary>
    static void CheckGuildWindow()
    {
        if (PluginSingleton<GuildMgr>.Instance.guildInfo.sid == 0)
        {
            if (PluginSingleton<GuildMgr>.Instance.surplusTime <= 0)
            {
                WindowManager.Instance.OpenAndRecordAllOpen<GuildQueryWindow>(
                    BaseWindowWrapper<GuildQueryWindow>.instance,
                    BaseWindowWrapper<PlayerResourceBarWindow>.instance);
            }
            else
            {
                GameMessage.ShowMessage("CannotUseGuild",
                    TimeUtil.SecondsToTime_Twe(PluginSingleton<GuildMgr>.Instance.surplusTime));
            }
        }
        else
        {
            // A player whose sid is nonzero is sent to the guild stage through Send.SendMsg, with
            // GuildStage.EnterGuildStage as the action.
            Send.SendMsg(SendType.GuildStage, new System.Action(GuildStage.EnterGuildStage));
        }
    }

    /// <summary>
    /// Runs from the info reply; a sid of 0 shows the HaveNotGuildYet message, and any other sid
    /// opens the static shop on the Guild store.
    /// </summary>
    static void CheckGuildShopWindow()
    {
        if (PluginSingleton<GuildMgr>.Instance.guildInfo.sid == 0)
        {
            GameMessage.ShowMessage("HaveNotGuildYet");
        }
        else
        {
            BaseWindowWrapper<ShopStaticWindow>.instance.OpenWindow(StoreType.Guild);
        }
    }

    public static void OpenGuildDungeonWindow()
    {
        // No unlock gate; GuildDungeonWindow opens through the one-shot DungeonListCall entry once
        // the dungeon list reply is handled.
        PluginSingleton<GuildDungeonMgr>.Instance.Send_QueryGuildDungeonList();
        EventDelegate.Add(PluginSingleton<GuildDungeonMgr>.Instance.DungeonListCall,
            BaseWindowWrapper<GuildDungeonWindow>.Open, true);
    }

    public static void OpenGuildDungeonLevelWindow(int _refID)
    {
        // The lambda captures _refID, so the level window opens for the same dungeon whose level
        // list was requested.
        PluginSingleton<GuildDungeonMgr>.Instance.Send_QueryGuildLevelList(_refID);
        EventDelegate.Add(PluginSingleton<GuildDungeonMgr>.Instance.DungeonLevelCall,
            () => { BaseWindowWrapper<GuildLevelWindow>.instance.OpenGuildLevel(_refID); }, true);
    }
    
    public static void OpenGuildDonateWindow(GuildBuildingType _type)
    {
        // Opens the donate window directly for the given building type, with no gate.
        BaseWindowWrapper<GuildDonateWindow>.instance.OpenGuildDonateWindow(_type);
    }

    public static void OpenGuildWarWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.GuildWar))
            return;
        // During GuildWarStagePlan only a notice with the stage due time is shown; the war window
        // is never opened in this stage.
        if (PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.state == GuildWarState.GuildWarStagePlan)
        {
            // The due time is formatted as month, day, hour and minute with fixed literal text.
            string timeString = PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.stageDueTime.ToString("MM月dd日HH时mm分");
            // When globalTimeFormat is set, the fixed format is replaced by an area-based string
            // keyed by the localized AREAKEY value.
            if (PluginSingleton<VersionMgr>.Instance.globalTimeFormat)
            {
                timeString=TimeUtil.GetFullTimeStringByArea(PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.stageDueTime,
                    GameMessage.GetLang("AREAKEY"));
            }
            GameMessage.ShowSystemNotice(GameMessage.GetLang("$GuildWarOpenTime",timeString), MessageWindowType.Smeag);
        }
        else
        {
            // span is how long ago the player joined the guild, by server time.
            var span = PluginSingleton<VersionMgr>.Instance.serverNow - PluginSingleton<GuildMgr>.Instance.memberInfo.joinTime;
            // JoinTimeForGuildWar is compared with TotalSeconds, so it is in seconds; with a value
            // of 86400 and a join 3600 seconds ago, the message shows 82800 seconds formatted and
            // the war window stays closed.
            if (span.TotalSeconds < PluginSingleton<GeneralDefine>.Instance.JoinTimeForGuildWar)
            {
                GameMessage.ShowMessage("WaringJoinGuildWar", TimeUtil.SecondsToTime_Twe(PluginSingleton<GeneralDefine>.Instance.JoinTimeForGuildWar - span.TotalSeconds));
            }
            else {
                WindowManager.Instance.OpenAndRecordAllOpen<GuildWarWindow>(
            BaseWindowWrapper<GuildWarWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
            }
        }
    }
    
    public static void OpenGuildWarFinalWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.GuildWar))
            return;
        // The final plan window opens after the GuildWar gate, without the stage or membership
        // checks.
        BaseWindowWrapper<GuildWarFinalPlanWindow>.Open();
    }

    public static void OpenSpecialDivination() //EN神抽  转为 卡牌引导 勿删
    {
        // No unlock gate; both special divination windows open with the resource bar.
        WindowManager.Instance.OpenAndRecordAllOpen<SpecialDivinationWindow>(
            BaseWindowWrapper<SpecialDivinationWindow>.instance,
        BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenSpecialDivinationElement() //神器转为五行转盘  勿删
    {
        WindowManager.Instance.OpenAndRecordAllOpen<SpecialDivinationElementWindow>(
            BaseWindowWrapper<SpecialDivinationElementWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    public static void OpenRechargeWindow()
    {
        // Recharge is delegated entirely to ShopBuyCrystalMgr.
        Singleton<ShopBuyCrystalMgr>.Instance.OpenShopBuyCrystalWindow();
    }

    public static void OpenFirstBuyWindow()
    {
        // The first-buy window opens alone through WindowManager, with no gate.
        WindowManager.Instance.OpenAndRecordAllOpen<FirstBuyWindow>(BaseWindowWrapper<FirstBuyWindow>.instance);
    }

    public static void OpenChampionshipWindow() // 碎片争霸赛
    {
        bool isExistReward = Singleton<ChampionshipMgr>.Instance.IsExistReward();
        bool isStillFighting = Singleton<ChampionshipMgr>.Instance.IsStillFighting();
        // The championship is refused only when it has ended, has no reward left and has no fight
        // still running; all three conditions must hold.
        if (Singleton<ChampionshipMgr>.Instance.IsChampionshipEnd() && !isExistReward && !isStillFighting)
        {
            GameMessage.ShowMessage("ChampionshipIsEnd");
            // Small windows are closed through a CLOSE_TINY_WNDS message after the end message is
            // shown.
            WinMsg.SendMsg(WinMsgType.CLOSE_TINY_WNDS);
            return;
        }
        // A player already in a room gets the ready window; everyone else gets the championship
        // main window.
        if (Singleton<ChampionshipMgr>.Instance.IsAlreadyEnterRoom())
            BaseWindowWrapper<ChampionshipReadyWindow>.instance.OpenWindow();
        else
            BaseWindowWrapper<ChampionshipWindow>.Open();
    }

    public static void OpenHappySevenWindow() // 幸运7
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.ActiveHappy7))
            return;
        // Happy seven opens after the ActiveHappy7 gate.
        BaseWindowWrapper<HappySevenWindow>.instance.OpenWindow();
    }

    public static void OpenBuyGoldWindow()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BuyGold))
            return;
        // The buy gold window opens after the BuyGold gate.
        BaseWindowWrapper<BuyGoldWindow>.Open();
    }


    #region 推送小窗

    public static void PopToBuyCardNum()
    {
        // The price row is the number of purchases so far, clamped to the table's last index; with
        // maxIdx 10, 3 purchases use row 3 and 12 purchases use row 10.
        int curNum = PluginSingleton<GameSettingMgr>.Instance.hasBuyCardLimitNum;
        int maxIdx = RefCrystalPrice.GetMaxIndex();
        RefCrystalPrice refBuyPrice = RefCrystalPrice.GetRefCrystalPrice(curNum <= maxIdx ? curNum : maxIdx);
        // The number of slots added comes from the OwnLimitCardAdd factor and appears only in the
        // prompt text.
        int addNum = RefFactor.GetRefFactor("OwnLimitCardAdd").Value;
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
            GameMessage.GetLang("ConfirmCostCardNum", refBuyPrice.BuyOwnLimitCard, addNum),
            () =>
                {
                    // The price is captured when the prompt opens; the crystal check runs on
                    // confirm, and the request is sent only if it passes.
                    if (PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeCrystal(refBuyPrice.BuyOwnLimitCard))
                    {
                        // C0b06 is sent with SettingType.CARD_LIMIT; the equipment and gem
                        // variants below send their own setting type.
                        Launch.session.Send(make_C0b06_BuyGridLimit.Make(core.ProtoEnum.SettingType.CARD_LIMIT));
                    }
                },
            () =>
                {;},
            false);
    }

    /// <summary>
    /// Same flow as PopToBuyCardNum, using the equipment purchase count, the OwnLimitEquipAdd
    /// factor, BuyOwnLimitEquip and EQUIP_LIMIT.
    /// </summary>
    public static void PopToBuyEquipNum()
    {
        int curNum = PluginSingleton<GameSettingMgr>.Instance.hasBuyEquipLimitNum;
        int maxIdx = RefCrystalPrice.GetMaxIndex();
        RefCrystalPrice refBuyPrice = RefCrystalPrice.GetRefCrystalPrice(curNum <= maxIdx ? curNum : maxIdx);;
        int addNum = RefFactor.GetRefFactor("OwnLimitEquipAdd").Value;
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
            GameMessage.GetLang("ConfirmCostEquipNum", refBuyPrice.BuyOwnLimitEquip, addNum),
            () =>
                {
                    if (PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeCrystal(refBuyPrice.BuyOwnLimitEquip))
                    {
                        Launch.session.Send(make_C0b06_BuyGridLimit.Make(core.ProtoEnum.SettingType.EQUIP_LIMIT));
                    }
                },
            () =>
                {;},
            false);
    }

    /// <summary>
    /// Same flow again for gems, using hasBuyGemLimitNum, OwnLimitGemAdd, BuyOwnLimitGem and
    /// GEM_LIMIT.
    /// </summary>
    public static void PopToBuyGemNum()
    {
        int curNum = PluginSingleton<GameSettingMgr>.Instance.hasBuyGemLimitNum;
        int maxIdx = RefCrystalPrice.GetMaxIndex();
        RefCrystalPrice refBuyPrice = RefCrystalPrice.GetRefCrystalPrice(curNum <= maxIdx ? curNum : maxIdx);
        int addNum = RefFactor.GetRefFactor("OwnLimitGemAdd").Value;
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
            GameMessage.GetLang("ConfirmCostGemNum", refBuyPrice.BuyOwnLimitGem, addNum),
            () =>
                {
                    if (PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeCrystal(refBuyPrice.BuyOwnLimitGem))
                    {
                        Launch.session.Send(make_C0b06_BuyGridLimit.Make(core.ProtoEnum.SettingType.GEM_LIMIT));
                    }
                },
            () =>
                {;},
            false);
    }
    

    public static void PopToBuyActivity()
    {
        RefVIP vipInfo = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();
        int buyTime = PluginSingleton<DailyRefreshValueMgr>.Instance.powerRecoverRefreshInfo.buyTimes;
        // The price row is indexed directly by today's purchase count.
        RefCrystalPrice refBuyPrice = RefCrystalPrice.GetRefCrystalPrice(buyTime);
        // times is the VIP daily allowance minus today's purchases; an allowance of 5 with 2
        // bought leaves 3 and shows the purchase prompt.
        int times = vipInfo.DailyFrequencyBuyEnergy - PluginSingleton<DailyRefreshValueMgr>.Instance.powerRecoverRefreshInfo.buyTimes;
        // Reaching the max requires activity strictly above GetMaxActivity, so activity equal to
        // the max still reaches the later branches.
        bool isReachMax = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.activity >
                          PluginSingleton<PlayerInforMgr>.Instance.GetMaxActivity();
        // Branch order: max reached, then purchases left, then a VIP upsell when openVipView is
        // set and the VIP level is not max, otherwise a plain limit message.
        if (isReachMax)
        {
            BaseWindowWrapper<CenterTipsWindow>.instance.AddFadeTips(Color.white, GameMessage.GetLang("ActivityReachMax"));
        }
        else if (times > 0)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(GameMessage.GetLang("IfBuyActivity"), refBuyPrice.BuyEnergyPrice, refBuyPrice.BuyEnergy);
            sb.AppendLine();
            sb.AppendFormat(GameMessage.GetLang("TodayBuyTimes"), PluginSingleton<DailyRefreshValueMgr>.Instance.powerRecoverRefreshInfo.buyTimes);
            // The energy request button flag is set on the prompt instance before it opens, and
            // only when both Facebook flags are set.
            if (PluginSingleton<VersionMgr>.Instance.enFaceBook && PluginSingleton<VersionMgr>.Instance.enFacebookFriend)
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.isShowRequestEnergyBt = true;
            }
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(sb.ToString(),
            () => { 
                      if (PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeCrystal(refBuyPrice.BuyEnergyPrice)) 
                    { 
                        // Each confirm buys exactly one energy purchase after the crystal check
                        // passes.
                        PluginSingleton<PlayerInforMgr>.Instance.Send_BuyActivity(1);
                    }
                }, () =>
                     {
                       
                    }, false);
        }
        else if (PluginSingleton<VersionMgr>.Instance.openVipView && !vipInfo.IsMaxLv)
        {
            // The upsell prompt's GotoNow button opens the recharge flow through
            // OpenRechargeWindow.
            if (PluginSingleton<VersionMgr>.Instance.enFaceBook && PluginSingleton<VersionMgr>.Instance.enFacebookFriend)
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.isShowRequestEnergyBt = true;
            }
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
            GameMessage.GetLang("BuyActivityChanceLimit"), 
            GameMessage.GetLang("Cancel"), 
            GameMessage.GetLang("GotoNow"), 
            UnityEngineExtends.DoNothing, 
            OpenRechargeWindow, false);
        }
        else
        {
            GameMessage.ShowMessage("BuyActivityChanceLimit1");
        }
    }

    public static void PopToBuyGold()
    {
        // buyTime is the number of the next purchase: after 2 purchases, cost and gain are read
        // for purchase 3, for a single purchase.
        int buyTime = PluginSingleton<ActivityMgr>.Instance.BuyGoldTimes + 1;
        int totalArg = PluginSingleton<ActivityMgr>.Instance.SurplusBuyGoldTimes;
        int buyCost = RefSacrificeInfo.GetSacrificeTotalCost(buyTime, 1);
        int buyGain = RefSacrificeInfo.GetGetSacrificeTotalGain(buyTime, 1);
        // Only a remaining count of exactly 0 blocks the purchase; the message key depends on
        // openVipView.
        if (totalArg ==0)
        {
            if (PluginSingleton<VersionMgr>.Instance.openVipView)
            {
                GameMessage.ShowMessage("BuyGoldChanceLimit");
            }
            else
            {
                GameMessage.ShowMessage("BuyGoldChanceLimit1");
            }
            return;
        }

        // The prompt joins the cost and gain line and today's purchase count with a newline.
        string tip =GameMessage.GetLang("IfBuyGold",buyCost,buyGain)
                    +"\n"+ GameMessage.GetLang("TodayBuyTimes", PluginSingleton<ActivityMgr>.Instance.BuyGoldTimes);
        // Confirm calls PlayerInforMgr.DoSacrifice directly, with no crystal check in this method.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(tip,
            PluginSingleton<PlayerInforMgr>.Instance.DoSacrifice, UnityEngineExtends.DoNothing, false);
    }

    public static void PopToBuySkillPoint()
    {
        int buyTime = PluginSingleton<DailyRefreshValueMgr>.Instance.skillPointRecoverRefreshInfo.buyTimes;
        RefCrystalPrice refBuyPrice = RefCrystalPrice.GetRefCrystalPrice(buyTime);
        // Reaching the max requires skill points strictly above Max_Skill_Point.
        bool isReachMax = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.skillPoint >
                          PluginSingleton<DailyRefreshValueMgr>.Instance.Max_Skill_Point;
        if (isReachMax)
        {// 当前技能点已达到上限
            GameMessage.ShowMessage("SkillPointReachMax");
            return;
        }
        // With a VIP allowance of 3, a player who has bought 3 times is refused; the check uses
        // >=.
        if (buyTime >= PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().DailyFrequencyBuySkillPoint)
        {// 今日购买次数已满
            GameMessage.ShowMessage("BuySkillPointNotChance");
            return;
        }
        // The format receives the amount, the price and today's purchase count, in that order.
        string tipStr = string.Format(GameMessage.GetLang("AreYouSureBuySP"),
                    refBuyPrice.BuySkillPoint, refBuyPrice.BuySkillPointPrice, buyTime);
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(tipStr,
            () =>
            {
                if (PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeCrystal(refBuyPrice.BuySkillPointPrice))
                {
                    // Confirm buys one skill point purchase after the crystal check passes.
                    PluginSingleton<PlayerInforMgr>.Instance.Send_C022a_BuySkillPoint(1);
                }
            }, UnityEngineExtends.DoNothing, false);
    }

    public static void PopToBuyTDActivity()
    {
        RefVIP vipInfo = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();
        int buyTime = PluginSingleton<DailyRefreshValueMgr>.Instance.tdActivityRefreshInfo.buyTimes;
        RefCrystalPrice refBuyPrice = RefCrystalPrice.GetRefCrystalPrice(buyTime);
        // Remaining TD purchases are the VIP TDActivityBuyTimes minus today's count, with the same
        // branch order as PopToBuyActivity.
        int times = vipInfo.TDActivityBuyTimes - buyTime;
        bool isReachMax = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.tdActivity >
                          PluginSingleton<GeneralDefine>.Instance.DailyTDActivity;
        if (isReachMax)
        {
            GameMessage.ShowMessage("TD_Mine_Reach_Max");
        }
        else if (times > 0)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat(GameMessage.GetLang("TD_Mine_Buy_Tip"), refBuyPrice.BuyTdActivityPrice);
            sb.AppendLine();
            sb.AppendFormat(GameMessage.GetLang("TodayBuyTimes"), buyTime);
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(sb.ToString(),
                () =>
                {
                    if (PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeCrystal(refBuyPrice.BuyTdActivityPrice))
                    {
                        // The TD purchase is sent through GuildTDMgr for one set of fight times.
                        PluginSingleton<GuildTDMgr>.Instance.Send_C1212_GuildTD_BuyFightTimes(1);
                    }
                }, UnityEngineExtends.DoNothing, false);
        }
        else if (PluginSingleton<VersionMgr>.Instance.openVipView && !vipInfo.IsMaxLv)
        {
            // The upsell prompt offers Cancel, which does nothing, and GotoNow, which opens
            // recharge.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
                GameMessage.GetLang("BuyTDActivityChanceLimit"),
                GameMessage.GetLang("Cancel"),
                GameMessage.GetLang("GotoNow"),
                UnityEngineExtends.DoNothing, OpenRechargeWindow, false);
        }
        else
        {
            GameMessage.ShowMessage("BuyTDActivityChanceLimit1");
        }
    }

    public static void CheckGoldCard()
    {
        List<ItemInfo> itemList = new List<ItemInfo>();
        // Only non-null items whose use type is SELL_TO_COIN are collected.
        foreach (ItemInfo info in PluginSingleton<ItemMgr>.Instance.itemList.Values)
        {
            if (info == null)
                continue;

            if (info.refItem.ItemUseType != ItemUseType.SELL_TO_COIN)
                continue;
            itemList.Add(info);
        }
        // An empty list means the sell window is never opened.
        if (itemList.Count == 0)
            return;
        BaseWindowWrapper<SellMoneyWindow>.instance.OpenWindow(itemList);
    }   

    #endregion


    public static void OpenBalanceArena()
    {
        if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.BalancedArena))
            return;
        // After the unlock gate, the balance arena also needs functionStatus to be BalanceOpen;
        // any other status shows a message instead.
        if (PluginSingleton<BalanceArenaMgr>.Instance.statue.functionStatus != BalanceStatus.BalanceOpen) {
            GameMessage.ShowMessage("BalanceBattleNotOpen");
            return;
        }
        
        WindowManager.Instance.OpenAndRecordAllOpen<BalanceArenaWindow>(
            BaseWindowWrapper<BalanceArenaWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }
}
