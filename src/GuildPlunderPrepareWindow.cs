/*
 * Shows the preparation screen for attacking a guild-war stronghold and starts the fight from it.
 * OpenPlunderPrepare sets the static stronghold and PointType, and may start a countdown, before
 * it opens the window. OnOpen then fills in the defender or monster preview, the rewards and the
 * guild ranking from those statics. While the window is open it listens for war-state, fight-start
 * and fight-queue packets; OnPreClose removes those listeners. Starting a fight resets the
 * GuildWarMgr per-fight state, records the player's team with full HP and sends the request. The
 * fight button stays disabled until the server replies.
 */
using c2g;
using core;
using CrystalNetClient;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildPlunderPrepareWindow : BaseWindowWrapper<GuildPlunderPrepareWindow>
{
    /// <summary>
    /// Picks the layout. Plunder attacks a garrisoned stronghold and shows its defenders.
    /// EmptyFight challenges an empty one and shows a monster model.
    /// </summary>
    public enum PointType
    {
        Plunder,
        EmptyFight,
    }
    #region Widget
    private UIButton btnClose;
    private UILabelEx pointName;
    private UILabelEx explain;
    private UIButton beginFight;
    private UIPlayerGroup playerGroup = new UIPlayerGroup();
    private UIProgressBar progress;
    private UILabelEx percent;
    private UILabelEx prepareTime;
    private UISprite rewardIcon;
    private UILabelEx rewardCount;
    private UITexture avatar;
    private ModelPreview preview;
    private UIPanel rankPanel;
    private UITable rankTable;
    private UIScrollView rankScroll;
    private GameObject rankPrefab;
    private List<GuildRankGroup> signupGuildList = new List<GuildRankGroup>();
    /// <summary>
    /// One pooled row of the ranking list, bound to a copy of the hidden row template. The same row
    /// shows either a guild icon and its points (Plunder) or a rank badge and damage (EmptyFight).
    /// </summary>
    public class GuildRankGroup : UIGroup
    {
        public long sid;
        public UILabelEx ranking;
        public UISprite sptRanking;
        public UISprite guildIcon;
        public UILabelEx guildName;
        public UILabelEx score;
        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            ranking = _parent.GetChildControl<UILabelEx>("Lbl_Rank");
            sptRanking = _parent.GetChildControl<UISprite>("Lbl_Rank/Spt_Rank");
            guildIcon = _parent.GetChildControl<UISprite>("Spt_Icon");
            guildName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
            score = _parent.GetChildControl<UILabelEx>("Lbl_Score");
        }
        /// <summary>
        /// A null entry hides the row and clears it, so pooled rows can be reused for shorter
        /// lists. Ranks 1 to 3 get a sprite from ArenaRankIcon and no text. Higher ranks show a
        /// text rank over the generic background sprite.
        /// </summary>
        public void SetGroupValue(GuildWarRankInfo _data, GuildPlunderPrepareWindow.PointType _type)
        {
            sid = _data != null ? _data.sid : 0;
            parent.SetActive(_data != null);
            if (_data == null)
            {
                ClearGroup();
                return;
            }
            ranking.gameObject.SetActive(_type == PointType.EmptyFight);
            guildIcon.gameObject.SetActive(_type == PointType.Plunder);
            switch (_type)
            {
                case PointType.Plunder:
                    RefIcon.SetGuildIcon(guildIcon, _data.icon);
                    guildName.text = string.Format("{0}({1})", _data.name, Singleton<LoginMgr>.Instance.GetServerNumber(_data.serverId));
                    score.text = GameMessage.GetLang("GuildIntegral", _data.score);
                    break;
                case PointType.EmptyFight:
                    ranking.text = _data.rank <= 3 ? string.Empty : GeneralDefine.GetRankString(_data.rank);
                    RefIcon.SetSprite(sptRanking, _data.rank <= 3 ? ArenaMgr.ArenaRankIcon[_data.rank] : "ArenaRankBg");
                    guildName.text = string.Format("{0}({1})", _data.name, Singleton<LoginMgr>.Instance.GetServerNumber(_data.serverId));
                    score.text = GameMessage.GetLang("GuildDamage", _data.score);
                    break;
                default:
                    break;
            }
            // Zero-pads the rank, so rank 12 becomes "00000012". This way the string order of the
            // row names matches the numeric rank order.
            parent.name = _data.rank.ToString("D8");
        }
    }
    private UILabelEx viewMyRank;
    private UIButton changeTeam;
    private UITeamDataGroup teamView = new UITeamDataGroup();
    #endregion

    /// <summary>
    /// Deadline for the Plunder preparation countdown, set in OpenPlunderPrepare and read each
    /// frame by CutDownTime.
    /// </summary>
    private DateTime dueTime;

    /// <summary>
    /// 当前打开的据点类型
    /// </summary>
    public static PointType type;
    /// <summary>
    /// 打开的据点信息
    /// </summary>
    public static StrongHoldInfo strongHoldInfo = null;

    /// <summary>
    /// Runs once to bind widgets and button handlers. The close button and the system back button
    /// both go through OnReturn.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        pointName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title");
        explain = uiPrefab.GetChildControl<UILabelEx>("Lbl_Explain");
        beginFight = uiPrefab.GetChildControl<UIButton>("Btn_Fight");
        
        EventDelegate.Add(btnClose.onClick, OnReturn);
        EventDelegate.Add(beginFight.onClick, BeginFight);

        playerGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Defend").gameObject);
        progress = uiPrefab.GetChildControl<UIProgressBar>("Container_Defend/UIPrg_Hp");
        percent = uiPrefab.GetChildControl<UILabelEx>("Container_Defend/UIPrg_Hp/Lbl_Content");
        prepareTime = uiPrefab.GetChildControl<UILabelEx>("Container_Defend/Lbl_Time");
        rewardIcon = uiPrefab.GetChildControl<UISprite>("Lbl_Reward/Spt_Icon");
        rewardCount = uiPrefab.GetChildControl<UILabelEx>("Lbl_Reward");
        avatar = uiPrefab.GetChildControl<UITexture>("Tex_BossBg");

        // Hides the row template so only the cloned copies made in RefreshDamageRank are visible.
        signupGuildList.Clear();
        rankPanel = uiPrefab.GetChildControl<UIPanel>("UISv_Rank/Panel");
        rankTable = uiPrefab.GetChildControl<UITable>("UISv_Rank/Panel/UIGrid");
        rankScroll = uiPrefab.GetChildControl<UIScrollView>("UISv_Rank/Panel");
        rankPrefab = uiPrefab.GetChildControl<Transform>("UISv_Rank/Panel/Prefab_Temp").gameObject;
        rankPrefab.SetActive(false);
        viewMyRank = uiPrefab.GetChildControl<UILabelEx>("UISv_Rank/Lbl_Info");
        changeTeam = uiPrefab.GetChildControl<UIButton>("Btn_Exange");

        EventDelegate.Add(changeTeam.onClick, DefaultOpen.OpenNormalTeamWindow);
        teamView.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Team").gameObject);

        // Registers the scroll panel as a sub-panel of this window.
        subUIPanels.Add(rankPanel);
    }

    /// <summary>
    /// Handlers are registered here and removed in OnPreClose, so packets only reach this window
    /// while it is open. Two war-state packets share RefreshWarState.
    /// </summary>
    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 16, RefreshWarState);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 17, RefreshWarState);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 50, S0a32_BeginPlunderFight);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 51, S1733_GuildWar_ReqLeaveGuildFightQueue);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 52, S1734_GuildWar_FightQueueUpdate);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 53, S1735_GuildWar_FightQueueQuitNotify);
        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Shows the player's current normal team. changeTeam opens the team editor to change it.
        teamView.SetGroupValue(PluginSingleton<CardTeamMgr>.Instance.normalTeam);
        RefreshPointInfo();
        RefreshDamageRank();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 16, RefreshWarState);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 17, RefreshWarState);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 50, S0a32_BeginPlunderFight);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 51, S1733_GuildWar_ReqLeaveGuildFightQueue);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 52, S1734_GuildWar_FightQueueUpdate);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 53, S1735_GuildWar_FightQueueQuitNotify);
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
    }

    /// <summary>
    /// Releases the monster preview that RefreshPointInfo may have created, and hides any defender
    /// tooltip still shown.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        Singleton<GuildWarTeamTips>.Instance.HideToolTips();
        ModelPreviewManager.Instance.DestroyModelPreview(preview, this.avatar.gameObject, this.avatar);
    }

    /// <summary>
    /// For Plunder, clears the recorded team and tells the server the player left preparation for
    /// this stronghold. EmptyFight sends nothing. The countdown is removed in both cases, so it
    /// stops even when CutDownTime itself called this.
    /// </summary>
    public override void OnReturn()
    {
        base.OnReturn();
        switch (type)
        {
            case PointType.Plunder:
                PluginSingleton<CardTeamMgr>.Instance.normalTeam.ResetTeamRecord();
                PluginSingleton<GuildWarMgr>.Instance.Send_ExitPlunderPrepare(strongHoldInfo.id);
                break;
            case PointType.EmptyFight:
                break;
            default:
                break;
        }
        EventDelegate.Remove(WindowManager.Instance.onUpdate, CutDownTime);
    }

    /// <summary>
    /// Fills the upper half of the window for the current type, then the title, intro, fight button
    /// and reward, which are shared by both types. The level must be found in one of the two
    /// branches, because curLevel is used after the switch.
    /// </summary>
    private void RefreshPointInfo()
    {
        RefLevel curLevel = null;
        playerGroup.parent.SetActive(type == PointType.Plunder);
        switch (type)
        {
            case PointType.Plunder:
                //防守队玩家信息
                ArenaOpponentInfo defender = PluginSingleton<GuildWarMgr>.Instance.defender;
                playerGroup.SetGroupValue(defender);
                playerGroup.groupButton.onClick.Clear();
                // Holding the defender entry shows the defending team's tooltip, and letting go
                // hides it. Its click handlers are cleared first.
                EventDelegate.Set(playerGroup.groupButton.onPress, ViewDefenderTeam);
                EventDelegate.Set(playerGroup.groupButton.onRelease, Singleton<GuildWarTeamTips>.Instance.HideToolTips);
                //据点防守情况展示
                float curHpPercent = 0;
                float allSoldier = 0;
                var lineUp = PluginSingleton<GuildWarMgr>.Instance.defenderTeam.recordBattle;
                // Averages the HP fraction over every GuildWarCardInfo in the defending battle
                // line and reserve. A negative curHp counts as full health and zero counts as
                // dead. For example, cards at -1 and 50/200 plus a reserve card at 0 give (1 +
                // 0.25 + 0) / 3 ≈ 0.417, shown as about 41.67%.
                for (int i = 0; i < lineUp.Count; i++)
                {
                    var cardInfo = lineUp[i] as GuildWarCardInfo;
                    if (cardInfo != null)
                    {
                        allSoldier += 1;
                        if (cardInfo.curHp != 0)
                            curHpPercent += cardInfo.curHp < 0 ? 1 : cardInfo.curHp / (float)cardInfo.maxHp;
                    }
                }
                var reserve = PluginSingleton<GuildWarMgr>.Instance.defenderTeam.recordReserve;
                for (int i = 0; i != reserve.Count; i++)
                {
                    var cardInfo = reserve[i] as GuildWarCardInfo;
                    if (cardInfo != null)
                    {
                        allSoldier += 1;
                        if (cardInfo.curHp != 0)
                            curHpPercent += cardInfo.curHp < 0 ? 1 : cardInfo.curHp / (float)cardInfo.maxHp;
                    }
                }
                // Entries that are not GuildWarCardInfo add nothing to the sum or to the count.
                float result = curHpPercent / allSoldier;
                progress.value = result;
                percent.text = string.Format("{0:P2}", result);
                curLevel = RefLevel.GetRefLevel(strongHoldInfo.strongHold.PlunderLevelID);
                break;
            case PointType.EmptyFight:
                //显示战斗场景
                curLevel = RefLevel.GetRefLevel(strongHoldInfo.strongHold.EmptyLevelID);
                // Shows the level's first monster as a rotatable model. The old preview is
                // destroyed first, so refreshing never stacks models on the texture.
                if (curLevel != null && curLevel.Monsters.Count > 0)
                {
                    RefCard card = RefCard.GetCardData(curLevel.Monsters[0]);
                    ModelPreviewManager.Instance.DestroyModelPreview(preview, this.avatar.gameObject, this.avatar);
                    preview = null;
                    preview = ModelPreviewManager.Instance.CreateModelPreview(card, avatar, null, false);
                    if (preview != null)
                    {
                        UIEventListener.Get(avatar.gameObject).onClick = preview.ClickAvatar;
                        UIEventListener.Get(avatar.gameObject).onDrag = preview.DragAvatar;
                    }
                }
                break;
            default:
                break;
        }
        pointName.text = strongHoldInfo.strongHold.GetName() + string.Format("({0})", strongHoldInfo.strongHoldQuality.Score + GameMessage.GetLang("$Win_Act_Divination_Score"));
        // Same title, but with a space between the score and its label.
        if (PluginSingleton<VersionMgr>.Instance.ruUIChange)
            pointName.text = strongHoldInfo.strongHold.GetName() + string.Format("({0})", strongHoldInfo.strongHoldQuality.Score + " " + GameMessage.GetLang("$Win_Act_Divination_Score"));

        explain.text = curLevel.GetIntro();
        //战斗按钮
        beginFight.isEnabled = PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.GuildWarChallengeCount) < PluginSingleton<GeneralDefine>.Instance.GuildWarDailyChallengeCount;
        //奖励显示
        var reward = RefReward.GetRewardList(strongHoldInfo.strongHoldQuality.RewardID);
        // Only the first reward entry is shown, because the loop breaks after one pass. An empty
        // list leaves the icon and count unchanged.
        for (int i = 0; i < reward.Count; i++)
        {
            var temp = reward[i];
            RefIcon.SetSprite(rewardIcon, RefUniformItem.GetItemIconID(temp.ItemType, temp.ItemID));
            rewardCount.text = GameMessage.GetLang("$GuildWar_OwnReward", temp.count);
            break;
        }
    }

    /// <summary>
    /// Syncs the pooled rows with plunderGuildList. Rows are created only when the list is longer
    /// than the pool. Rows past the list's end are hidden, not destroyed, so they can be reused
    /// later.
    /// </summary>
    private void RefreshDamageRank()
    {
        int count = PluginSingleton<GuildWarMgr>.Instance.plunderGuildList.Count;
        int myRank = 0;
        for (int i = 0; i < count; i++)
        {
            if (signupGuildList.Count <= i)
            {
                GuildRankGroup group = new GuildRankGroup();
                group.InitGroup(NGUITools.AddChild(rankTable.gameObject, rankPrefab));
                signupGuildList.Add(group);
            }
            // Finds the player's own guild by comparing sid with the guild id. myRank stays 0 if
            // the guild is not listed, which leaves the label empty.
            if (PluginSingleton<GuildWarMgr>.Instance.plunderGuildList[i].sid == PluginSingleton<GuildMgr>.Instance.longGuildId)
            {
                myRank = PluginSingleton<GuildWarMgr>.Instance.plunderGuildList[i].rank;
            }
            signupGuildList[i].SetGroupValue(PluginSingleton<GuildWarMgr>.Instance.plunderGuildList[i], type);
        }
        for (int i = count; i < signupGuildList.Count; i++)
        {
            signupGuildList[i].parent.SetActive(false);
        }
        //显示自己排名
        viewMyRank.text = myRank != 0 ? GameMessage.GetLang("Rank") + myRank : string.Empty;
        // In Plunder mode the label instead names the stronghold's owner guild and its server
        // number, replacing the player's rank.
        if (type == PointType.Plunder)
            viewMyRank.text = GameMessage.GetLang("$GuildWarSign_Master", string.Format("{0}({1})", strongHoldInfo.ownerGuildName, Singleton<LoginMgr>.Instance.GetServerNumber(strongHoldInfo.serverId)));
        // Repositions after all rows are set, so the table lays out the new set of active rows,
        // and scrolls the list back to the start.
        rankTable.Reposition();
        rankScroll.ResetPosition();
    }

    /// <summary>
    /// Called every frame while registered on onUpdate. It shows the seconds left until dueTime and
    /// leaves the window through OnReturn once the time runs out. With krGuildWarQueue the label is
    /// hidden, but the text and expiry check still run.
    /// </summary>
    private void CutDownTime()
    {
        double radian = dueTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds;
        if (PluginSingleton<VersionMgr>.Instance.krGuildWarQueue)
        {
            prepareTime.gameObject.SetActive(false);
        }
        else
        {
            prepareTime.gameObject.SetActive(true);
        }
        prepareTime.text = TimeUtil.SecondsToTime_One(radian);
        if (radian <= 0)
        {
            OnReturn();
        }
    }

    /// <summary>
    /// Anchors the defending team's tooltip above the defender entry.
    /// </summary>
    private void ViewDefenderTeam()
    {
        Singleton<GuildWarTeamTips>.Instance.ShowTeamTips(playerGroup.parent, UIWidget.Pivot.Top, PluginSingleton<GuildWarMgr>.Instance.defenderTeam, PluginSingleton<GuildWarMgr>.Instance.defender, false);
    }
    /// <summary>
    /// 开始战斗
    /// </summary>
    private void BeginFight()
    {
        // An incomplete team needs confirmation. The Cancel choice maps to DoNothing, and the
        // Accept choice continues to RecordFightData.
        if (PluginSingleton<CardTeamMgr>.Instance.normalTeam.CheckTeamNotFull())
        {
            BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("WaringNotFull"),
                 GameMessage.GetLang("Cancel"), GameMessage.GetLang("Accept"), UnityEngineExtends.DoNothing, RecordFightData);
        }
        else
        {
            RecordFightData();
        }
    }
    /// <summary>
    /// 整理战斗数据并发送进入战斗
    /// </summary>
    private void RecordFightData()
    {
        // Refuses to start when fewer than 3 minutes remain in the current war stage, and shows a
        // settlement message instead.
        if (PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.stageDueTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalMinutes < 3)
        {
            GameMessage.ShowMessage("GuildWar_Calculate");
            return;
        }
        // Stops the countdown so expiry cannot close the window while the fight request is
        // pending. The GuildWarMgr fight counters, damage records and prizes are then cleared
        // before the new fight.
        EventDelegate.Remove(WindowManager.Instance.onUpdate, CutDownTime);
        PluginSingleton<GuildWarMgr>.Instance.fightCount = 0;
        PluginSingleton<GuildWarMgr>.Instance.teamHpList.Clear();
        PluginSingleton<GuildWarMgr>.Instance.damageRecordList.Clear();
        PluginSingleton<GuildWarMgr>.Instance.prize.Clear();
        PluginSingleton<GuildWarMgr>.Instance.activity = 0;
        // Records up to 4 battle slots and 3 reserve slots, keyed by card sid. A curHp of -1 marks
        // full health, the same rule the defender average above applies to negative HP.
        for (int i = 0; i < 4; i++)
        {
            if (PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordBattle[i] != null)
            {
                TDMineInfo.tdCardInfo info = new TDMineInfo.tdCardInfo();
                info.curEnergy = 0;
                info.curHp = -1;
                info.sid = PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordBattle[i].sId;
                PluginSingleton<GuildWarMgr>.Instance.teamHpList.Add(info.sid, info);
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordReserve[i] != null)
            {
                TDMineInfo.tdCardInfo info = new TDMineInfo.tdCardInfo();
                info.curEnergy = 0;
                info.curHp = -1;
                info.sid = PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordReserve[i].sId;
                PluginSingleton<GuildWarMgr>.Instance.teamHpList.Add(info.sid, info);
            }
        }
        Singleton<ArenaCombatMgr>.Instance.Send_BeginPlunderFight(strongHoldInfo.id);
        // Disabled until the begin-fight reply arrives in S0a32_BeginPlunderFight, so the request
        // cannot be sent twice.
        beginFight.isEnabled = false;
    }

    /// <summary>
    /// Shared by two war-state packets. The window closes through OnReturn only when the war state
    /// is PlunderPrepare, and stays open for any other state.
    /// </summary>
    private void RefreshWarState(NetworkPacket _msg)
    {
        if (PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.state == GuildWarState.PlunderPrepare)
            OnReturn();
    }

    /// <summary>
    /// Reply to the begin-fight request; it only re-enables the button.
    /// </summary>
    private void S0a32_BeginPlunderFight(NetworkPacket _msg)
    {
        beginFight.isEnabled = true;
    }

    /// <summary>
    /// 回复离开排队
    /// </summary>
    /// <param name="_msg"></param>
    private void S1733_GuildWar_ReqLeaveGuildFightQueue(NetworkPacket _msg)
    {
        S_GuildWar_ReqLeaveGuildFightQueue.data response = _msg.GetPacketData<S_GuildWar_ReqLeaveGuildFightQueue.data>();
        if (response.result == core.ProtoEnum.LeaveGuildFightQueueResult.SUCCESS)
        {
            BaseWindowWrapper<GuildLineUpWindow>.instance.DoClose();
        }
        else
        {
            Debug.LogError(response.result);
        }
    }

    /// <summary>
    /// 回复队列更新
    /// </summary>
    /// <param name="_msg"></param>
    private void S1734_GuildWar_FightQueueUpdate(NetworkPacket _msg)
    {
        // A queue update opens the queue window if it is not yet shown, then refreshes it.
        if (!BaseWindowWrapper<GuildLineUpWindow>.instance.hasOpen)
        {
            BaseWindowWrapper<GuildLineUpWindow>.instance.DoOpen();
        }
        BaseWindowWrapper<GuildLineUpWindow>.instance.OnRefresh();
    }

    /// <summary>
    /// 回复取消排队
    /// </summary>
    /// <param name="_msg"></param>
    private void S1735_GuildWar_FightQueueQuitNotify(NetworkPacket _msg)
    {
        BaseWindowWrapper<GuildLineUpWindow>.instance.DoClose();
    }
    
    /// <summary>
    /// Entry point for this window. A stronghold with garrisonCount above 0 opens as Plunder with a
    /// countdown of GuildWarPrepareTime seconds. Any other stronghold opens as EmptyFight with no
    /// countdown.
    /// </summary>
    public void OpenPlunderPrepare(int _id)
    {
        strongHoldInfo = PluginSingleton<GuildWarMgr>.Instance.GetStrongHoldInfo(_id);
        if (strongHoldInfo.garrisonCount > 0)
        {//占领战斗
            dueTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(PluginSingleton<GeneralDefine>.Instance.GuildWarPrepareTime);
            type = PointType.Plunder;
            // Under krGuildWarQueue no countdown is registered, so the Plunder window stays open
            // until the player leaves or the war state changes.
            if (PluginSingleton<VersionMgr>.Instance.krGuildWarQueue)
            {

            }
            else
            {
                EventDelegate.Add(WindowManager.Instance.onUpdate, CutDownTime);
            }
            WindowManager.Instance.OpenAndRecordAllOpen<GuildPlunderPrepareWindow>(BaseWindowWrapper<GuildPlunderPrepareWindow>.instance);
        }
        else if (strongHoldInfo.state == StrongHoldState.IsEmpty || strongHoldInfo.garrisonCount <= 0)
        {//挑战战斗
            type = PointType.EmptyFight;
            WindowManager.Instance.OpenAndRecordAllOpen<GuildPlunderPrepareWindow>(BaseWindowWrapper<GuildPlunderPrepareWindow>.instance);
        }
        else
        {
            Debug.LogError("据点战斗错误");
        }
    }
}
