/*
 * Drives the team-formation window. It places cards into the battle, reserve and cheer slots of
 * the current CardTeamData and keeps the slot views, power, fate, buff and leader-skill labels in
 * step with it. It also handles two other ways in: hiring a friend mercenary before a level fight,
 * and honor-arena matches against an enemy team. The open methods set teamData, levelId and the
 * isOpenFriendLeader/isOpenHonorTeam flags, then ask the window manager to open. OnPreOpen
 * registers network handlers and builds the slots from teamData, OnOpen picks the tab from the
 * flags and clears them, and OnPreClose unregisters everything. Slot changes go through
 * SetBattleView/SetReserveView/SetCheerView, which write teamData first and then refresh the views
 * that depend on it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public partial class CardTeamWindow :BaseWindowWrapper<CardTeamWindow>
{
    /// <summary>
    /// Shows what a locked cheer slot needs (level, VIP level and/or crystal cost) and what tapping
    /// it does. SetGroupValue handles each requirement above zero in the order level, VIP, crystal,
    /// setting that requirement's label and registering a click action for it.
    /// </summary>
    public class UnlockCheerGroup : UIGroup
    {
        UILabelEx needLevel;
        UILabelEx needVip;
        UILabelEx needCrystal;

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            // AddMissingComponent reuses a UIEventTrigger already on the slot object, or adds one
            // if there is none, so the slot can always receive taps.
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);

            needLevel = _parent.GetChildControl<UILabelEx>("Lbl_OpenLevel");
            needVip = _parent.GetChildControl<UILabelEx>("Lbl_OpenVip");
            needCrystal = _parent.GetChildControl<UILabelEx>("Lbl_OpenCrystal");
        }

        public void SetGroupValue(RefCheerCondition _cheerCondition)
        {
            // A value of zero means no such requirement, so its label is hidden and no click
            // action is set for it.
            needLevel.gameObject.SetActive(_cheerCondition.NeedLevel > 0);
            needVip.gameObject.SetActive(_cheerCondition.NeedVip > 0);
            needCrystal.gameObject.SetActive(_cheerCondition.CostCrystal > 0);

            if (_cheerCondition.NeedLevel > 0)
            {
                needLevel.text = GameMessage.GetLang("OpenNeedLevel",_cheerCondition.NeedLevel);
                SetOnClickCall(() =>
                {
                    PluginSingleton<PlayerInforMgr>.Instance.ChcekConsumeLevel(_cheerCondition.NeedLevel, true);
                }, false);
            }
            if (_cheerCondition.NeedVip > 0)
            {
                needVip.text = GameMessage.GetLang("OpenVipLevel",_cheerCondition.NeedVip);
                SetOnClickCall(() =>
                {
                    PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeVipLimit(_cheerCondition.NeedVip, true);
                }, false);
            }
            if (_cheerCondition.CostCrystal > 0)
            {
                needCrystal.text = _cheerCondition.CostCrystal.ToString();
                SetOnClickCall(() =>
                {
                    // Crystal cost is checked only after the player confirms the prompt; the buy
                    // request is sent only if that check passes.
                    BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("WaringUnlockCheer", _cheerCondition.CostCrystal),()=> {
                        // The crystal check runs inside the confirm callback, so the balance is
                        // read when the player agrees rather than when the slot is drawn.
                        if (PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Crystal, _cheerCondition.CostCrystal, true))
                            PluginSingleton<CardTeamMgr>.Instance.Send_BuyCheerNo(_cheerCondition.CheerNo);
                    }, ()=> { });
                }, false);
            }
        }
    }

    /// <summary>
    /// MaxNum caps how many friend and recommended entries are shown. It equals the length of the
    /// two proxy arrays, so indexing them stays in range.
    /// </summary>
    const int MaxNum = 4;
    /// <summary>
    /// List-background heights chosen in OnOpen: honorHeight when the enemy panel is shown,
    /// normalHeight otherwise.
    /// </summary>
    private const int normalHeight = 610;
    private const int honorHeight = 455;

    /// <summary>
    /// Number of battle slot views. Slots at or after GetTotalBattleNumber are drawn empty with
    /// their lock label shown.
    /// </summary>
    const int BattleSitCount = 4;
    //提示没有没有好友
    UILabelEx lblTip;
    UIButton btnFight;
    HireProxy[] hireFriendList = new HireProxy[4];
    HireProxy[] recommendFriendList = new HireProxy[4];
    Transform callFriend;
    /// <summary>
    /// Binds the fight button and the proxies Friend1..Friend4 under both the friend and the
    /// recommend containers. It must run before RefreshFriendLeader or RefreshFriendLeaderState,
    /// which index these arrays without null checks.
    /// </summary>
    public void InitFriendLeader()
    {
        lblTip = uiPrefab.GetChildControl< UILabelEx>("Container_CallFriend/Container_Friend/Lbl_TipNoFriend");
        lblTip.gameObject.SetActive(false);
        btnFight = uiPrefab.GetChildControl<UIButton>("Btn_Fight");
        EventDelegate.Set(btnFight.onClick,OnFight);
        for (int i = 0; i < 4; i++)
        {
            hireFriendList[i] = new HireProxy();
            hireFriendList[i].InitGroup(uiPrefab.GetChildControl<Transform>("Container_CallFriend/Container_Friend/Friend" + (i + 1)).gameObject);

            recommendFriendList[i] = new HireProxy();
            recommendFriendList[i].InitGroup(uiPrefab.GetChildControl<Transform>("Container_CallFriend/Container_Recommend/Friend" + (i + 1)).gameObject);
        }
        callFriend = uiPrefab.GetChildControl<Transform>("Container_CallFriend");
    }
    /// <summary>
    /// 刷新好友佣兵
    /// </summary>
    public void RefreshFriendLeader(int _levelId)
    {
        // All eight proxies are cleared first, so entries left from a longer earlier list do not
        // stay on screen.
        for (int i = 0; i < 4; i++)
        {
            hireFriendList[i].SetCardGroupValue(null);
            recommendFriendList[i].SetCardGroupValue(null);
        }

        // The "no friends" tip depends only on the friend list. The recommended list can still
        // fill its row when this tip is shown.
        lblTip.gameObject.SetActive(PluginSingleton<FriendMercenaryMgr>.Instance.friendLeaderList.Count==0);

        //佣兵
        int hireCount = Mathf.Min(PluginSingleton<FriendMercenaryMgr>.Instance.friendLeaderList.Count, MaxNum);
        for (int i = 0; i < hireCount; i++)
        {
            // The proxy is declared inside the loop body, so each click closure captures its own
            // proxy. hireInfo is read when the player taps, not when the handler is bound.
            var friendProxy = hireFriendList[i];
            friendProxy.SetCardGroupValue(PluginSingleton<FriendMercenaryMgr>.Instance.friendLeaderList[i]);
            friendProxy.SetOnClickCall(() =>
            {
                //如果本来就有一个友情卡。
                FriendMercenaryCard friendCard = PluginSingleton<CardTeamMgr>.Instance.normalTeam.IsExistFriendCard();
                // A different friend card already in the team blocks the tap. Tapping the same
                // card (same cid) goes through, and AddCardToTeam then finds it by sId and takes
                // it back out of its slot.
                if (friendCard!=null&&friendCard.cid!=friendProxy.hireInfo.cid)
                {
                    GameMessage.ShowMessage("HasFriendCard");
                    return;
                }
                // The equipment query goes out before the card is placed. The handler named for
                // this query (S1135_QueryGuildMercenaryCardEquipInfo) rebuilds every slot with
                // RefreshTeam when its reply arrives.
                PluginSingleton<GuildMercenaryMgr>.Instance.Send_QueryGuildMercenaryCardEquipInfo(friendProxy.hireInfo.sId, friendProxy.hireInfo.cid);
                AddCardToTeam(friendProxy, friendProxy.hireInfo, 0);
            });
        }

        int recommendCount = Mathf.Min(PluginSingleton<FriendMercenaryMgr>.Instance.recommendLeaderList.Count, MaxNum);
        for (int i = 0; i < recommendCount; i++)
        {
            var recommendProxy = recommendFriendList[i];
            recommendProxy.SetCardGroupValue(PluginSingleton<FriendMercenaryMgr>.Instance.recommendLeaderList[i]);
            recommendProxy.SetOnClickCall(() =>
            {
                FriendMercenaryCard friendCard = PluginSingleton<CardTeamMgr>.Instance.normalTeam.IsExistFriendCard();
                if (friendCard != null && friendCard.cid != recommendProxy.hireInfo.cid)
                {
                    GameMessage.ShowMessage("HasFriendCard");
                    return;
                }

                PluginSingleton<GuildMercenaryMgr>.Instance.Send_QueryGuildMercenaryCardEquipInfo(recommendProxy.hireInfo.sId, recommendProxy.hireInfo.cid);
                AddCardToTeam(recommendProxy, recommendProxy.hireInfo, 0);
            });
        }
    }

    /// <summary>
    /// Called from CheckTeamMembers after every slot change, so the friend rows follow what is in
    /// the team.
    /// </summary>
    public void RefreshFriendLeaderState()
    {
        for (int i = 0; i < 4; i++)
        {
            hireFriendList[i].Refresh();
            recommendFriendList[i].Refresh();
        }
    }

    /// <summary>
    /// Slot 0 holds the leader, so a fight cannot start with it empty. After CheckFight passes, the
    /// path depends on whether a friend card is in the team.
    /// </summary>
    void OnFight()
    {
        //如果队长
        if (teamData.recordBattle[0] == null)
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("MustHaveTeamLeader"), null, null, false);
            return;
        }
        if (!CheckFight(levelId))
            return;
     
        FriendMercenaryCard hireInfo = PluginSingleton<CardTeamMgr>.Instance.normalTeam.IsExistFriendCard();
        if (hireInfo == null)
        {
            // The save's callback only closes the window. Send_Fight goes out on the next line
            // without waiting for that callback.
            teamData.SaveTeamMembers(() =>
            {
                OnReturn();
            }, false);
            Singleton<CombatMgr>.Instance.Send_Fight(levelId, true);
        }
        else
        {
            // The confirm text is filled with the friend's name, the card name, the price, the
            // givePer value and the cd value, in that order.
            string str = string.Format(GameMessage.GetLang("ReqFriendCard")
                , hireInfo.friendName, hireInfo.cardData.GetName(), hireInfo.price, hireInfo.givePer, hireInfo.cd);
            // The empty callback leaves the prompt with no action. The other callback stores the
            // chosen hire and a follow-up that sends the fight, then sends the hire request, so
            // the fight only follows once hireSuccessFunc is invoked.
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(str, GameMessage.GetLang("$Win_PlayerChangeName_Cancel"), GameMessage.GetLang("$Win_PlayerChangeName_Sure"), () =>
            {
            }, () =>
            {
                PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo = hireInfo;
                PluginSingleton<FriendMercenaryMgr>.Instance.hireSuccessFunc = () =>
                 {
                     Singleton<CombatMgr>.Instance.Send_Fight(levelId, true);
                 };
                PluginSingleton<FriendMercenaryMgr>.Instance.SendHireMercenary(hireInfo.cid);
            }, false);
        }
    }

    /// <summary>
    /// Returns true only when the level exists, the player has enough energy (ACTION) for it and
    /// attempts remain today. When attempts are used up it may offer a paid reset, but it still
    /// returns false, so the player must press fight again after resetting.
    /// </summary>
    bool CheckFight(int levelId)
    {
        RefLevel refLevel = RefLevel.GetRefLevel(levelId);
        if (refLevel == null)
            return false;

        if (!PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.ACTION, refLevel.Energy, true))
            return false;

        RefVIP refVip = PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo();
        AdventureType adventureType = PluginSingleton<LevelMgr>.Instance.GetLevelType(refLevel);
        int restTimes = 0;
        int sumTime = 0;
        int haveTimes = 0;

      
        // Hell and Elite levels take their daily limit from the VIP row, and Ordinary levels from
        // the level row. Any other type keeps sumTime at 0.
        if (adventureType == AdventureType.Hell)
            sumTime = refVip.DailyHellLevelRepeatLimit;
        else if (adventureType == AdventureType.Elite)
            sumTime = refVip.DailyEliteLevelRepeatLimit;
        else if (adventureType == AdventureType.Ordinary)
            sumTime = refLevel.DayRepeat;

        LevelProgressInfo tmp = PluginSingleton<LevelMgr>.Instance.GetLevelProgress(levelId);
        if (tmp != null)
            haveTimes = tmp.attempts;

        // A limit of 0 counts as unlimited and becomes 10, which is any non-zero value. For
        // example, an Elite limit of 3 with 3 attempts gives 0 and goes to the reset branch, while
        // 1 attempt gives 2 and passes.
        restTimes = sumTime == 0 ? 10 : sumTime - haveTimes;

        // Reaching this branch needs haveTimes equal to a non-zero sumTime, and haveTimes is only
        // set from tmp, so tmp is non-null here.
        if (restTimes == 0)
        {
            //显示是否重置
            int maxResetCount = 0;
            int price = 0;
            // The price row is looked up by how many resets were already made. Every non-Hell
            // type, Ordinary included, uses the Elite limit and cost.
            if (adventureType == AdventureType.Hell)
            {
                maxResetCount = refVip.DailyHellLevelResetRepeatLimit;
                price = RefCrystalPrice.GetRefCrystalPrice(tmp.resetCount).BuyHellLevelChallengeCost;
            }
            else
            {
                maxResetCount = refVip.DailyEliteLevelResetRepeatLimit;
                price = RefCrystalPrice.GetRefCrystalPrice(tmp.resetCount).BuyEliteLevelChallengeCost;
            }

            // Once the reset limit is reached, a player already at the top VIP level, or one with
            // the VIP view turned off, is told no more can be bought. Anyone else is told to
            // upgrade VIP.
            if (tmp.resetCount >= maxResetCount)
            {
                if (refVip.IsMaxLv || !PluginSingleton<VersionMgr>.Instance.openVipView)
                    BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("BuySweepTimes_CanntBuy"), null, null, false);
                else
                    BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("BuySweepTimes_ToUpgradeVipLv"), null, null, false);
                return false;
            }

            if (!PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Crystal, price, true))
                return false;

            string str = GameMessage.GetLang("BuySweepTimes_CanBuy", price, tmp.resetCount);
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(str, () =>
            {
                PluginSingleton<LevelMgr>.Instance.ResetLevelChallengeCount(levelId);
            }, () => { }, false);

            return false;
        }

        return true;
    }


    /// <summary>
    /// On the friend-leader tab, edits are thrown away with ResetSaveTeam, which pairs with the
    /// LocalSaveTeam snapshot taken in OpenHire. In other modes the team is saved, with true,
    /// before the window returns.
    /// </summary>
    void CloseHandle()
    {
        if (tgeFriendLeader.gameObject.activeSelf )
        {
            teamData.ResetSaveTeam();
            OnReturn();
        }
        else
        {
            teamData.SaveTeamMembers(() =>
            {
                OnReturn();
            },true);
        }
    }

    protected override void OnPreOpen()
    {

        // These handlers are registered before base.OnPreOpen and RefreshTeam, and OnPreClose
        // removes the same pairs. Any handler added here needs a matching removal there, or it
        // keeps firing after close.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 2, OnGetCardInfoResult);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 3, OnDeleteCardResult);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 4, OnAddCard);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 49, OnQueryMercenaryCards);

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(14, 0, RefreshCheerUnlock);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(14, 1, RefreshCheerUnlock);

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(17, 53, S1135_QueryGuildMercenaryCardEquipInfo);

        // While the window is open, the global return action goes through CloseHandle, so leaving
        // always saves or restores the team.
        EventDelegate.Add(Launch.OnClickReturn, CloseHandle);

        base.OnPreOpen();

        RefreshTeam();
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        enemyGo.SetActive(isOpenHonorTeam);
        // The list is resized and its panel updated here, before the tab toggles below refresh the
        // card list.
        sptListBg.height = isOpenHonorTeam ? honorHeight: normalHeight;
        cardListView.cardListPanel.Update();

        if (!isOpenFriendLeader)
        {
            // In NGUI, setting a toggle that is already on does not raise its change event again,
            // so the tab handler is called directly in that case.
            if (toggleTeam.value)
                ChangeToTeam();
            toggleTeam.value = true;
        }
        else
        {
            if (tgeFriendLeader.value)
                ChangeToMercenary();
            tgeFriendLeader.value = true;
        }

        btnFight.gameObject.SetActive(isOpenFriendLeader);
        saveTeam.gameObject.SetActive(!isOpenFriendLeader && !isOpenHonorTeam);
        // The team-view tab appears only when the team uses team buffs.
        tgeTeamView.gameObject.SetActive(teamData.UseTeamBuff());

        cheerLocked.SetActive(!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Cheer, false));
        toggleCheer.gameObject.SetActive(PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Cheer, false));

        tgeFriendLeader.gameObject.SetActive(isOpenFriendLeader);
        
        tgeTable.Reposition();
        // The mode flags are one-shot: OnOpen has used them, so the next plain OpenTeamWindow
        // opens in normal mode.
        isOpenFriendLeader = false;
        isOpenHonorTeam = false;

        toggleCheer.value = false;
        // Cheer mode is turned off and the cheer panel tween is played backward on every open.
        cheerGroup.PlayReverse();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 2, OnGetCardInfoResult);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 4, OnAddCard);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 3, OnDeleteCardResult);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 49, OnQueryMercenaryCards);

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(14, 0, RefreshCheerUnlock);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(14, 1, RefreshCheerUnlock);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(17, 53, S1135_QueryGuildMercenaryCardEquipInfo);

        EventDelegate.Remove(Launch.OnClickReturn, CloseHandle);

        ClearBattleView();
    }

    

    protected override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Rebuilds every slot view from teamData. For example, with 3 unlocked battle positions, slots
    /// 0–2 show their recorded cards and slot 3 is emptied with its lock label shown.
    /// GetTotalBattleNumber must not exceed BattleSitCount (4), and GetTotalLittleFriend must not
    /// exceed 3, or the first loops index past the arrays.
    /// </summary>
    void RefreshTeam()
    {
        int totalBattlePos = PluginSingleton<PlayerInforMgr>.Instance.GetTotalBattleNumber();
        for (int i = 0; i != totalBattlePos; ++i)
        {
            //读取默认阵型或上阵阵型
            CardInfo card = teamData.recordBattle[i];
            SetBattleView(i, card);
            unlockBattle[i].gameObject.SetActive(false);
        }
        for (int i = totalBattlePos; i < BattleSitCount; ++i)
        {
            SetBattleView(i, null);
            unlockBattle[i].gameObject.SetActive(true);
        }

        int totalReserveNum = PluginSingleton<PlayerInforMgr>.Instance.GetTotalLittleFriend();
        for (int i = 0; i != totalReserveNum; ++i)
        {
            CardInfo card = teamData.recordReserve[i];
            SetReserveView(i, card);
            unlockReserve[i].gameObject.SetActive(false);
        }
        for (int i = totalReserveNum; i < 3; ++i)
        {
            SetReserveView(i, null);
            unlockReserve[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < PluginSingleton<GeneralDefine>.Instance.MaxCheerCount; ++i)
        {
            CardInfo card = teamData.recordCheer[i];
            SetCheerView(i, card);
        }

        // The handler does not read its packet, so null is accepted when it is called directly.
        RefreshCheerUnlock(null);
    }

    /// <summary>
    /// Toggle handlers run both when a toggle turns on and when it turns off, and act only on the
    /// on change. This resets the camp filter to toggleViewList[0] (all camps) and reloads the
    /// list.
    /// </summary>
    void ChangeToTeam()
    {
        if (toggleTeam.value)
        {
            toggleViewList[0].value = true;
            cardListView.RefreshListView();
        }
    }

    void ChangeToCheer()
    {
        if (toggleCheer.value)
        {
            // Added with oneShot true, so the listener runs on the next finish of the cheer tween
            // only. It then completes the cheer unlock and broadcasts the cheer message.
            EventDelegate.Add(cheerGroup.onFinished,() =>{
                PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(UnlockType.Cheer);
                WinMsg.SendMsg(WinMsgType.Cheer, new object[]{UnlockType.Cheer.ToString()});
            },true);
            toggleViewList[0].value = true;
            cardListView.RefreshListView();
        }
    }

    void ChangeToBattlView()
    {
        if (tgeTeamView.value)
        {
            // The reserve-position guide (group 90) is shown once and then marked finished.
            if (!Singleton<GameGuideMgr>.Instance.AlreadyGuide(90))
            {
                BaseWindowWrapper<NpcGuideWindow>.instance.OpenNpcGuide("GuideReservePos");
                Singleton<GameGuideMgr>.Instance.FinishGuideGroup(90, true);
            }
            RefreshBattleView();
        }
        else
            ClearBattleView();
    }

    void ChangeToMercenary()
    {
        if (tgeFriendLeader.value)
        {
            RefreshFriendLeader(levelId);
        }
    }

    /// <summary>
    /// Shows the lock overlay on each cheer slot whose index is not in CardTeamMgr.unlockCheer.
    /// When enCardTeamCheckError is set, it also compares the highest unlocked index (0–3) with the
    /// team level.
    /// </summary>
    void RefreshCheerUnlock(CrystalNetClient.NetworkPacket _msg)
    {
        int teamLevelIndex = -1;

        for (int i = 0; i < PluginSingleton<GeneralDefine>.Instance.MaxCheerCount; ++i)
        {
            unlockCheer[i].parent.SetActive(!CardTeamMgr.unlockCheer.Contains(i));

            // The loop counts up, so the last match wins and teamLevelIndex ends as the highest
            // unlocked index up to 3, or -1 if none is unlocked.
            if (PluginSingleton<VersionMgr>.Instance.enCardTeamCheckError && CardTeamMgr.unlockCheer.Contains(i) && i <= 3)
            {
                teamLevelIndex = i;
            }
        }

        //数据检查
        if (PluginSingleton<VersionMgr>.Instance.enCardTeamCheckError)
        {
            bool checkErr = true;
            // checkErr set to false marks a mismatch, and the level thresholds step by 12. For
            // example, with highest unlocked index 1 and team level 70 (≥64), a notice is shown
            // and the team is fetched again. Index 3 never triggers this.
            switch (teamLevelIndex)
            {
                case -1:
                    if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel >= 40)
                    {
                        checkErr = false;
                    }
                    break;
                case 0:
                    if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel >= 52)
                    {
                        checkErr = false;
                    }
                    break;
                case 1:
                    if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel >= 64)
                    {
                        checkErr = false;
                    }
                    break;
                case 2:
                    if (PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel >= 76)
                    {
                        checkErr = false;
                    }
                    break;
            }
            if (!checkErr)
            {
                GameMessage.ShowSystemNotice("teamData ERROR,please open again" + teamData.type);
                PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(teamData.type);
            }
        }

    }


    #region 阵型视图

    private Dictionary<StandType, UISprite[]> battleAvatarMap = new Dictionary<StandType, UISprite[]>();
    /// <summary>
    /// Sets or clears one battle slot. teamData is written first, so fate, power and leader text
    /// are worked out from the new state. _group is the list entry the card came from; it gets the
    /// selected mark.
    /// </summary>
    void SetBattleView(int _index, CardInfo _card, UITeamCardGroup _group = null)
    {
        teamData.recordBattle[_index] = _card;
        FreshFateView(_group);

        UITeamCardGroup tmpGroup = battleListView[_index];
        if (_card != null)
        {
            // Slot views are created lazily from the card pool, under the slot's position, the
            // first time a card lands there.
            if (tmpGroup == null)
            {
                tmpGroup = new UITeamCardGroup();
                tmpGroup.InitGroup(Singleton<CardPoolManager>.Instance.RequireCard(battlePosition[_index].gameObject));
            }
            if (_group != null)
            {
                _group.SetCheckSprite("SelectIcon");
            }
            tmpGroup.SetCardGroupValue(_card);
            tmpGroup.SetTeamType(teamData.type);
            // Tapping a filled slot clears it by calling this method again with a null card.
            tmpGroup.SetOnClickCall(delegate ()
            {
                SetBattleView(_index, null);
            });
        }
        else if (tmpGroup != null)
        {
            // Clearing removes the list check mark of the leaving card and returns its view to the
            // pool. The slot entry then becomes null, which AddCardToTeam reads as free.
            cardListView.SetCheckSprite(tmpGroup.card, string.Empty);
            Singleton<CardPoolManager>.Instance.Recycle(tmpGroup.parent);
            tmpGroup.SetCardGroupValue(null);
            tmpGroup = null;
        }
        battleListView[_index] = tmpGroup;

        powerValue.text = teamData.GetTeamPower().ToString();
        CheckTeamMembers();
        RefreshTeamLeaderDesc();
        RefreshBattleView();
    }

    UILabelEx[] reserveAvatarList = new UILabelEx[3];

    void SetReserveView(int _index, CardInfo _card, UITeamCardGroup _group = null)
    {
        teamData.recordReserve[_index] = _card;
        FreshFateView(_group);
        // Reserve bonuses are shown rounded to whole numbers ("F0"), so 12.6 shows as 13.
        buffListView[0].text = GameMessage.GetLang("Life") + " " + teamData.AdditionHP().ToString("F0");
        buffListView[1].text = GameMessage.GetLang("Attack1") + " " + teamData.AdditionATK().ToString("F0");
        buffListView[2].text = GameMessage.GetLang("Defend") + " " + teamData.AdditionDEF().ToString("F0");

        UITeamCardGroup tmpGroup = reserveListView[_index];
        if (_card != null)
        {
            if (tmpGroup == null)
            {
                tmpGroup = new UITeamCardGroup();
                tmpGroup.InitGroup(Singleton<CardPoolManager>.Instance.RequireCard(reservePosition[_index].gameObject));
            }
            if (_group != null)
            {
                _group.SetCheckSprite("SelectIcon");
            }
            tmpGroup.SetCardGroupValue(_card);
            tmpGroup.SetTeamType(teamData.type);
            tmpGroup.SetOnClickCall(delegate ()
            {
                SetReserveView(_index, null);
            });
        }
        else if (tmpGroup != null)
        {
            cardListView.SetCheckSprite(tmpGroup.card, string.Empty);
            Singleton<CardPoolManager>.Instance.Recycle(tmpGroup.parent);
            tmpGroup.SetCardGroupValue(null);
            tmpGroup = null;
        }
        reserveListView[_index] = tmpGroup;
        // Redraws the reserve role label for this index. It resets the role only when a different
        // card now holds the slot.
        reservePos[_index].SetGroupValue(_index);
        powerValue.text = teamData.GetTeamPower().ToString();
        CheckTeamMembers();
        RefreshBattleView();
    }

    void SetCheerView(int _index, CardInfo _card, UITeamCardGroup _group = null)
    {
        teamData.recordCheer[_index] = _card;
        // The cheer buff is recomputed before the power value below reads the team.
        teamData.RefreshCheerBuff();
        FreshFateView(_group);

        UITeamCardGroup tmpGroup = cheerListView[_index];
        if (_card != null)
        {
            if (tmpGroup == null)
            {
                tmpGroup = new UITeamCardGroup();
                tmpGroup.InitGroup(Singleton<CardPoolManager>.Instance.RequireCard(cheerPosition[_index].gameObject));
            }
            if (_group != null)
            {
                _group.SetCheckSprite("SelectIcon");
            }
            tmpGroup.SetCardGroupValue(_card);
            tmpGroup.SetTeamType(teamData.type);
            tmpGroup.SetOnClickCall(delegate ()
            {
                SetCheerView(_index, null);
            });
        }
        else if (tmpGroup != null)
        {
            cardListView.SetCheckSprite(tmpGroup.card, string.Empty);
            Singleton<CardPoolManager>.Instance.Recycle(tmpGroup.parent);
            tmpGroup.SetCardGroupValue(null);
            tmpGroup = null;
        }
        cheerListView[_index] = tmpGroup;
        powerValue.text = teamData.GetTeamPower().ToString();

        int totalAmount = teamData.CheerStarAmount;
        RefCheerStarBuff refBuff = RefCheerStarBuff.GetBuffByAmount(totalAmount);
        RefSkillInfo refSkill = refBuff != null ? RefSkillInfo.GetRefSkillInfo(refBuff.SkillID) : null;
        int nextAmount = refBuff != null ? refBuff.NextAmount : 0;
        // Progress toward the next star-buff threshold. For example, a total of 7 with NextAmount
        // 10 gives a bar of 0.7 and "7/10". A NextAmount of 0, or no buff row, gives a full bar
        // and "Max".
        cheerStarProgress.value = nextAmount > 0 ? (float)totalAmount / nextAmount : 1;
        cheerStarNum.text = nextAmount > 0 ? string.Format("{0}/{1}", totalAmount, nextAmount) : "Max";
        cheerBuffDesc.text = refSkill != null ? refSkill.GetSkillDesc(1) : "$Win_CardTeam_StarBuffNone";
        CheckTeamMembers();
    }

    private UITeamCardGroup[] battleListView = new UITeamCardGroup[BattleSitCount];
    private UIFateLightGroup[] battleFateList = new UIFateLightGroup[BattleSitCount];
    private UIFateLightGroup[] reserveFateList = new UIFateLightGroup[3];
    /// <summary>
    /// Recomputes fate lights for all 4 battle and 3 reserve slots. _addCard is the entry being
    /// added, passed through to each light group.
    /// </summary>
    private void FreshFateView(UIBaseCardGroup _addCard)
    {
        for (int i = 0; i != BattleSitCount; ++i)
        {
            CardInfo card = teamData.recordBattle[i];
            battleFateList[i].SetCardGroupValue(card, _addCard, teamData);
        }

        for (int i = 0; i != 3; ++i)
        {
            CardInfo card = teamData.recordReserve[i];
            reserveFateList[i].SetCardGroupValue(card, _addCard, teamData);
        }
    }

    #endregion

    #region 卡片解锁视图
    /// <summary>
    /// 检测队员是否已经入队，并置灰头像
    /// </summary>
    void CheckTeamMembers()
    {
        // Only the list items currently built by the wrap grid are updated; the last index is
        // excluded. Cards already in the team are grayed, and toggleFate shows whether adding the
        // card would open a fate.
        for (int i = cardListView.wrapGrid.FirstItemIndex; i < cardListView.wrapGrid.LastItemIndex; ++i)
        {
            UIChangeTeamGroup group = cardListView.wrapCardList[i];
            group.portraitSprite.color = teamData.CheckSameMembers(group.card) ? Color.gray : Color.white;
            group.toggleFate.value = teamData.CheckWillOpenFate(group.card);
        }
        RefreshFriendLeaderState();
    }

    void RefreshTeamLeaderDesc()
    {
        // With an empty battle list or no card in slot 0 there is no leader, so the skill text is
        // cleared and both save and honor-fight are disabled.
        if (teamData.recordBattle.Count == 0)
        {
            captainSkill.text = string.Empty;
            saveTeam.isEnabled= btnFightHonor.isEnabled= false;
            return;
        }

        var leaderCard = teamData.recordBattle[0];
        if (leaderCard == null)
        {
            captainSkill.text = string.Empty;
            saveTeam.isEnabled = btnFightHonor.isEnabled = false;
            return;
        }

        saveTeam.isEnabled = btnFightHonor.isEnabled = true;

        var skill = RefSkillInfo.GetRefSkillInfo(leaderCard.cardData.LeaderSkillID);
        captainSkill.text = skill != null ? skill.GetSkillDesc(leaderCard.leaderSkillLv) : string.Empty;


        //如果没有则不处理
        if (!PluginSingleton<VersionMgr>.Instance.CanOpenFriendLeader)
        {
            return;
        }

        FriendMercenaryCard friendCard = teamData.IsExistFriendCard();
        if (friendCard == null)
        {
            return;
        }

        // The friend leader's skill is added after the player's own leader skill, and only when
        // the friend card is not the leader itself (by card ID).
        if (leaderCard.cardData.ID ==friendCard.cardData.ID)
            return;

        //load card
        RefCard refCard = friendCard.cardData;
        if (refCard == null)
            return;
        RefSkillInfo friendSkill = RefSkillInfo.GetRefSkillInfo(refCard.LeaderSkillID);
        if (friendSkill == null)
            return;
        captainSkill.text = GameMessage.GetLang("$Win_CardTeam_LeaderSkill") + " " + captainSkill.text + "\n" + GameMessage.GetLang("FriendLeaderDesc") + " " + friendSkill.GetSkillDesc(friendCard.leaderSkillLv);
    }

    /// <summary>
    /// Acts as a toggle. A card already in any slot, matched by sId, is removed and nothing else
    /// happens. Otherwise it fills the first free slot for the current mode, or shakes the slots
    /// when all are full.
    /// </summary>
    void AddCardToTeam(UIChangeTeamGroup _cardGroup, CardInfo _card, int _index)
    {
        #region 添加卡片去重
        int totalBattlePos = PluginSingleton<PlayerInforMgr>.Instance.GetTotalBattleNumber();
        for (int i = 0; i != totalBattlePos; ++i)
        {
            if (battleListView[i] != null && battleListView[i].sid == _card.sId)
            {
                SetBattleView(i, null);
                return;
            }
        }
        int totalBackNum = PluginSingleton<PlayerInforMgr>.Instance.GetTotalLittleFriend();
        for (int i = 0, cnt = totalBackNum; i != cnt; ++i)
        {
            if (reserveListView[i] != null && reserveListView[i].sid == _card.sId)
            {
                SetReserveView(i, null);
                return;
            }
        }
        for (int i = 0, cnt = PluginSingleton<GeneralDefine>.Instance.MaxCheerCount; i != cnt; ++i)
        {
            if (cheerListView[i] != null && cheerListView[i].sid == _card.sId)
            {
                SetCheerView(i, null);
                return;
            }
        }
        #endregion

        //判断是否重复
        if (teamData.IsExistTeamByRefID(_card.cardData.ID))
        {
            GameMessage.ShowMessage("WaringSameCard");
            return;
        }


        // Outside cheer mode, battle slots fill before reserve slots. For example, with 3 battle
        // and 2 reserve positions all full, the five unlocked positions shake.
        if (!toggleCheer.value)
        {
            for (int i = 0; i != totalBattlePos; ++i)
            {
                if (battleListView[i] == null)
                {
                    SetBattleView(i, _card, _cardGroup);
                    return;
                }
            }
            for (int i = 0, cnt = totalBackNum; i != cnt; ++i)
            {
                if (reserveListView[i] == null)
                {
                    SetReserveView(i, _card, _cardGroup);
                    return;
                }
            }

            for (int i = 0; i != totalBattlePos; ++i)
            {
                iTween.ShakePosition(battlePosition[i].gameObject, iTween.Hash("amount", new Vector3(0.02f, 0.025f, 0), "time", 0.5f));
            }
            for (int i = 0, cnt = totalBackNum; i != cnt; ++i)
            {
                iTween.ShakePosition(reservePosition[i].gameObject, iTween.Hash("amount", new Vector3(0.02f, 0.025f, 0), "time", 0.5f));
            }
        }
        else
        {
            // In cheer mode only unlocked cheer indices are tried, in the order they appear in
            // CardTeamMgr.unlockCheer.
            for (int i = 0; i < CardTeamMgr.unlockCheer.Count; ++i)
            {
                int index = CardTeamMgr.unlockCheer[i];
                if (cheerListView[index] == null)
                {
                    SetCheerView(index, _card, _cardGroup);
                    return;
                }
            }

            for (int i = 0; i != CardTeamMgr.unlockCheer.Count; ++i)
            {
                int index = CardTeamMgr.unlockCheer[i];
                iTween.ShakePosition(cheerPosition[index].gameObject, iTween.Hash("amount", new Vector3(0.02f, 0.025f, 0.45f), "time", 0.5f));
            }
        }
    }

    void OutListView(UIChangeTeamGroup _group, CardInfo _card, int _index)
    { }

    void EnterListView(UIChangeTeamGroup _group, CardInfo _card, int _index)
    {
        // A card already in the team does not start a drag-drop entry.
        if (teamData.IsExistTeamBySid(_card.sId))
            return;

        WinMsg.SendMsg(WinMsgType.EnterDragDropCollider, new object[] { _group.parent });
    }

    #endregion

    #region 消息处理
    void OnDeleteCardResult(CrystalNetClient.NetworkPacket _msg)
    {
        var data = _msg.GetPacketData<c2g.S_DelCard.data>();
        // The list reloads only when the server reports that the delete succeeded.
        if (data.success)
        {
            cardListView.RefreshListView();
        }
    }

    void OnAddCard(CrystalNetClient.NetworkPacket _msg)
    {
        cardListView.RefreshListView();
    }

    void OnQueryMercenaryCards(CrystalNetClient.NetworkPacket _msg)
    {
        //如果渠道没有开启该功能
        if (!PluginSingleton<VersionMgr>.Instance.CanOpenFriendLeader)
            return;

        RefreshFriendLeader(levelId);
    }

    void OnGetCardInfoResult(CrystalNetClient.NetworkPacket _msg)
    {
        var data = _msg.GetPacketData<c2g.S_CardInfo.data>();
        long sid = data.card.sId;
        CardInfo card = PluginSingleton<CardListMgr>.Instance.GetPlayerCardInfo(sid);

        // The changed card is redrawn in the list. All slots are rebuilt only if that card is in
        // the team.
        cardListView.RefreshCardView(card);

        if (teamData.IsExistTeamBySid(sid))
            RefreshTeam();
    }

    void S1135_QueryGuildMercenaryCardEquipInfo(CrystalNetClient.NetworkPacket _msg)
    {
        RefreshTeam();
    }
    #endregion

    public void OpenHire(int _levelId)
    {
        // Clears the previous hire choice, then snapshots the normal team so CloseHandle can
        // restore it if the player leaves from the friend tab.
        PluginSingleton<FriendMercenaryMgr>.Instance.selectHireInfo = null;

        //进入编队之前， 把正常队伍的 保存起来，准备发送协议
        PluginSingleton<CardTeamMgr>.Instance.normalTeam.LocalSaveTeam();

        levelId = _levelId;
        // The flag must be set before opening so OnOpen picks the mercenary tab. The mercenary
        // query goes out afterwards, and its reply reaches OnQueryMercenaryCards.
        isOpenFriendLeader = true;
        OpenTeamWindow(TeamType.Normal);
        PluginSingleton<FriendMercenaryMgr>.Instance.SendQueryMercenaryCards();
    }

    public void OpenTeamWindow(TeamType _type, Predicate<CardInfo> _predicate = null)
    {
        teamData = PluginSingleton<CardTeamMgr>.Instance.GetTeam(_type);
        OpenTeamWindow(teamData, _predicate);
    }

    public void OpenTeamWindow(CardTeamData _teamData, Predicate<CardInfo> _predicate = null)
    {
        teamData = _teamData;
        cardListView.Predicate = _predicate;
        // The title key is "TeamType_" followed by the team type name. _predicate filters which
        // cards the list shows.
        teamTitle1.text = teamTitle2.text  = GameMessage.GetLang(("TeamType_" + _teamData.type));
        WindowManager.Instance.OpenAndRecordAllOpen<CardTeamWindow>(BaseWindowWrapper<CardTeamWindow>.instance);  
    }
#region 荣誉竞赛编队打开

    //同服务器多组端竞赛，需要打开在同一窗口
    public void OpenTeamWindow(TeamType _type,CardTeamData _enemyteamData,ArenaOpponentInfo _enemyInfo)
    {
        // The honor mode flag, team type and opponent are stored before opening. The enemy side is
        // drawn afterwards.
        isOpenHonorTeam = true;
        curTeamType = _type;
        teamData = PluginSingleton<CardTeamMgr>.Instance.GetTeam(_type);
        enemyInfo = _enemyInfo;
  
        OpenTeamWindow(teamData);
        RefreshEnemyTeam(_enemyteamData, _enemyInfo);
    }

    //刷新敌方队伍
    private void RefreshEnemyTeam(CardTeamData enemyTeamData,ArenaOpponentInfo enemyPlayerInfo)
    {
            // Enemy views are reused across opens. The enemy team's battle and reserve counts must
            // fit the 4 and 3 view slots.
            for (int i = 0; i < enemyTeamData.recordBattle.Count; i++)
            {
                if (enemyBattleListView[i] == null)
                {
                    enemyBattleListView[i] = new UITeamCardGroup();
                    enemyBattleListView[i].InitGroup(Singleton<CardPoolManager>.Instance.RequireCard(enemyBattlePosition[i].gameObject));
                }
              
                enemyBattleListView[i].SetCardGroupValue(enemyTeamData.recordBattle[i]);
            }
            //后备出战
            for (int i = 0; i < enemyTeamData.recordReserve.Count; i++)
            {
                if (enemyReserveListView[i] == null)
                {
                    enemyReserveListView[i] = new UITeamCardGroup();
                    enemyReserveListView[i].InitGroup(Singleton<CardPoolManager>.Instance.RequireCard(enemyReservePosition[i].gameObject));
                }
                enemyReserveListView[i].SetCardGroupValue(enemyTeamData.recordReserve[i]);
            }
            enemyPlayerGroup.SetGroupValue(enemyPlayerInfo);
            // Clearing the click list leaves the enemy player panel with nothing to do when
            // tapped.
            enemyPlayerGroup.groupButton.onClick.Clear();

            if (enemyTeamData != null)
            {
                lblEnemyBattlePower.text = RefLanguage.GetLang("$Win_ArenaEnd_Power")+enemyTeamData.GetTeamPower();
            }
    }

    void OnFightHonorClick()
    {
        // ChouseBarrier sends its fight request without saving. The glory arenas save first and
        // send the fight from the save callback. GloryArenaType.None does nothing.
        if (curTeamType == TeamType.ChouseBarrier)
        {
            Singleton<ArenaCombatMgr>.Instance.Send_RichRiskBeginFight();
        }
        else
        {
            if (gloryArenaType == GloryArenaType.Honor)
            {

                teamData.SaveTeamMembers(() =>
                {
                    Singleton<HonorArenaMgr>.Instance.SendBeginGloryArenaFight(enemyInfo.serverId, enemyInfo.cid, enemyInfo.ranking);
                }, false);
            }
            else if (gloryArenaType == GloryArenaType.LowLevel)
            {
                teamData.SaveTeamMembers(() =>
                {
                    Singleton<HonorArenaMgr>.Instance.C1922_LowGloryArena_BeginFight(enemyInfo.serverId, enemyInfo.cid, enemyInfo.ranking);
                }, false);
            }
        }
    }
    #endregion
}
