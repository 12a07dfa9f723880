/*
 * Shows the player's guild home panel (guild details, donation progress, action buttons and a
 * member list), all read from the GuildMgr cache. OnInitUIControlLogic binds controls and button
 * handlers once. OnPreOpen registers protocol handlers and asks the server for the request list
 * and the member list. OnOpen paints whatever is already cached, and the handlers repaint parts of
 * the panel as replies arrive. OnPreClose removes each handler and callback that OnPreOpen added,
 * so the two lists must be edited together. Member rows live in memberList, keyed by member cid;
 * they are created from a hidden template, reused on updates and destroyed when a member leaves.
 */
using c2g;
using Config;
using CrystalNetClient;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公会首页面板窗口.
/// </summary>
public class GuildInfoWindow : BaseWindowWrapper<GuildInfoWindow>
{
    #region 私有属性

    private UILabelEx donate;                       // 剩余贡献度.
    /// <summary>
    /// Trigger on the donation group: pressing shows a tooltip with the player's recent donation,
    /// and releasing hides it.
    /// </summary>
    private UIEventTrigger donateEvent;

    private UISprite guildIcon;                     // 公会图标.
    private UILabelEx guildName;                    // 公会名称.
    private UILabelEx guildID;                      // 公会ID.
    private UILabelEx memberCount;                  // 公会人数.
    private UILabelEx guildRank;                    // 公会排名.
    private UILabelEx guildNotice;                  // 公会公告.
    private UIProgressBar donateProgress;           // 当前捐献.
    private UILabelEx donateValue;                  // 捐献数值.
    private UIPanel buttonPanel;                    // 底部菜单面板.
    private UIScrollView guildScroll;               // 公会滚动条
    private UIButton buttonManage;                  // 管理按钮.
    private UILabelEx requestTag;                   // 管理提示标签

    private UIButton buttonFriend;                  // 公会雇佣按钮.
    private UILabelEx lblFriendTag;                 // 雇佣标识.

    private UIButton buttonWorship;                 // 公会膜拜按钮.
    private UIButton buttonLeave;                   // 离开按钮.
    private UIButton buttonRank;                    // 排行榜按钮.
    private GameObject sptArrow;                    // 指向的小箭头
    private UIPanel memberPanel;                    // 会员滚动窗口.
    private UIScrollView memberScroll;              // 会员排序滚动.
    private UITable memberTable;                    // 会员排序表.
    private GameObject memberPrefab;                // 会员滚动实例.
    /// <summary>
    /// One UI row per member, keyed by cid; RefreshMemberListView keeps these keys in step with
    /// GuildMgr.memberList.
    /// </summary>
    private Dictionary<long, GuildMemberGroup> memberList = new Dictionary<long, GuildMemberGroup>();                  // 会员列表.

    #endregion

    #region 重写方法

    /// <summary>
    /// 初始化UI控制部分.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        // 捐献值.
        donate = uiPrefab.GetChildControl<UILabelEx>("Group_Donate/Lbl_Value");
        // AddMissingComponent reuses an existing UIEventTrigger on the node, so the press and
        // release delegates below attach to that single trigger.
        donateEvent = uiPrefab.GetChildControl<Transform>("Group_Donate").AddMissingComponent<UIEventTrigger>();
        EventDelegate.Add(donateEvent.onPress, delegate()
        {
            Singleton<FontToolTips>.Instance.ShowTips(donateEvent.gameObject, GameMessage.GetLang("DonateToolTip", PluginSingleton<GuildMgr>.Instance.memberInfo.recentDonate), UIWidget.Pivot.BottomLeft);
        });
        EventDelegate.Add(donateEvent.onRelease, delegate()
        {
            // A null target and null text clear the tooltip opened by the press handler.
            Singleton<FontToolTips>.Instance.ShowTips(null, null, UIWidget.Pivot.Top);
        });
        // 公会图标.
        guildIcon = uiPrefab.GetChildControl<UISprite>("GuildInfor/Spt_GuildIcon");
        // 公会名称.
        guildName = uiPrefab.GetChildControl<UILabelEx>("GuildInfor/Lbl_GuildName");
        // 公会ID.
        guildID = uiPrefab.GetChildControl<UILabelEx>("GuildInfor/Lbl_GuildID");
        // 公会人数.
        memberCount = uiPrefab.GetChildControl<UILabelEx>("GuildInfor/Lbl_GuildMemNum");
        // 公会排行.
        guildRank = uiPrefab.GetChildControl<UILabelEx>("GuildInfor/Lbl_Rank");
        // 公会公告.
        guildNotice = uiPrefab.GetChildControl<UILabelEx>("GuildNotice/Lbl_NoticeContain");
        // Bar and label for the guild's accumulated donation toward the next level, filled by
        // RefreshGuildView.
        donateProgress = uiPrefab.GetChildControl<UIProgressBar>("GuildNotice/UIPrg_Level");
        donateValue = uiPrefab.GetChildControl<UILabelEx>("GuildNotice/UIPrg_Level/Lbl_Content");

        buttonPanel = uiPrefab.GetChildControl<UIPanel>("GuildNotice/Panel");

        // The same node serves as both the clipping panel and the scroll view for the bottom
        // button strip.
        guildScroll = uiPrefab.GetChildControl<UIScrollView>("GuildNotice/Panel");
        // 管理按钮
        buttonManage = uiPrefab.GetChildControl<UIButton>("GuildNotice/Panel/UIGrid/Btn_Manage");
        requestTag = uiPrefab.GetChildControl<UILabelEx>("GuildNotice/Panel/UIGrid/Btn_Manage/Lbl_Tag");
        buttonFriend = uiPrefab.GetChildControl<UIButton>("GuildNotice/Panel/UIGrid/Btn_Friend");
        lblFriendTag = uiPrefab.GetChildControl<UILabelEx>("GuildNotice/Panel/UIGrid/Btn_Friend/Lbl_Tag");
        // 膜拜按钮
        buttonWorship = uiPrefab.GetChildControl<UIButton>("GuildNotice/Panel/UIGrid/Btn_Worship");
        // 离开按钮
        buttonLeave = uiPrefab.GetChildControl<UIButton>("GuildNotice/Panel/UIGrid/Btn_Out");
        // 公会排行榜
        buttonRank = uiPrefab.GetChildControl<UIButton>("GuildInfor/Btn_Check");
        // Hint arrow, shown only to a non-president who may manage the guild; see
        // RefreshGuildView.
        sptArrow = uiPrefab.GetChildControl<Transform>("GuildNotice/Spt_Tip").gameObject;

        EventDelegate.Add(buttonManage.onClick, ManageGuild);
        EventDelegate.Add(buttonFriend.onClick, GuildMercenary);
        // The worship button opens the worship window directly, with no check here.
        EventDelegate.Add(buttonWorship.onClick, BaseWindowWrapper<GuildWorshipInfoWindow>.Open);
        EventDelegate.Add(buttonLeave.onClick, LeaveGuild);
        // This only sends a query; GuildRankWindow opens when the 16/59 reply reaches
        // OnQueryGuildRankList.
        EventDelegate.Add(buttonRank.onClick, ViewGuildRank);

        memberPanel = uiPrefab.GetChildControl<UIPanel>("UISv_Member/Panel");
        // As with the button strip, panel and scroll view share one node.
        memberScroll = uiPrefab.GetChildControl<UIScrollView>("UISv_Member/Panel");
        memberTable = uiPrefab.GetChildControl<UITable>("UISv_Member/Panel/UIGrid");
        // Alphabetic sort orders rows by GameObject name, which SetGroupValue builds from job ID
        // and team level.
        memberTable.sorting = UITable.Sorting.Alphabetic;
        memberPrefab = uiPrefab.GetChildControl<Transform>("UISv_Member/GuildMemberTemp").gameObject;
        // The template stays hidden; RefreshMember clones it and activates each clone.
        memberPrefab.SetActive(false);

        // 注册子面板.
        subUIPanels.Add(buttonPanel);
        // Both panels are registered as sub-panels of the window.
        subUIPanels.Add(memberPanel);
    }

    /// <summary>
    /// 注册协议监听.
    /// </summary>
    protected override void OnPreOpen()
    {
        // Handlers are registered before the requests below are sent, so their replies find a
        // listener.
        base.OnPreOpen();

        // 公会信息.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 19, OnGetGuildInfo);
        // 重新刷新成员
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 21, OnRefreshMember);
        // 移除成员.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 23, OnDelMember);
        // 成员列表.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 24, OnGetMemberList);
        // 工会排行榜.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 59, OnQueryGuildRankList);
        // 任命/辞职
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 22, RefreshTag);
        // 申请列表
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 33, RefreshTag);
        // 是否拿到雇佣数据
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(16, 58, RefreshTag);
        // 收到雇佣请求
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(17, 51, RefreshTag);
        // 接受雇佣请求
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(17, 52, RefreshTag);

        // 人数刷新.
        WinMsg.RegisterMsg(WinMsgType.RefreshGuildCount, RefreshGuildCount);

        // 头部.
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.GuildInfo);

        // 请求列表
        PluginSingleton<GuildMgr>.Instance.Send_ReuireRequestInfo();
        // 成员列表
        PluginSingleton<GuildMgr>.Instance.Send_ReuireMemberList();

        // A new Callback wrapping OnReturn is built here; OnPreClose removes it with an equivalent
        // wrapper of the same method.
        EventDelegate.Add(Launch.OnClickReturn, new EventDelegate.Callback(OnReturn));
    }

    /// <summary>
    /// 界面开启.
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();
        // Paints from cached data at once; fresher data arrives later through the handlers.
        RefreshGuildView();
        memberScroll.ResetPosition();
        guildScroll.ResetPosition();
        // Called with null because RefreshTag ignores its packet argument.
        RefreshTag(null);
    }

    /// <summary>
    /// 销毁协议监听.
    /// </summary>
    protected override void OnPreClose()
    {
        base.OnPreClose();

        // 公会信息.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 19, OnGetGuildInfo);
        // 重新刷新成员
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 21, OnRefreshMember);
        // 移除成员.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 23, OnDelMember);
        // 成员列表.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 24, OnGetMemberList);
        // 工会排行榜.
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 59, OnQueryGuildRankList);
        // 任命/辞职
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 22, RefreshTag);
        // 申请列表
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 33, RefreshTag);
        // 是否拿到雇佣数据
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(16, 58, RefreshTag);
        // 收到雇佣请求
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(17, 51, RefreshTag);
        // 接受雇佣请求
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(17, 52, RefreshTag);

        // 人数刷新.
        WinMsg.UnregisterMsg(WinMsgType.RefreshGuildCount, RefreshGuildCount);

        // Pairs with the Add in OnPreOpen so a closed window no longer reacts to the global return
        // action.
        EventDelegate.Remove(Launch.OnClickReturn, new EventDelegate.Callback(OnReturn));
    }

    /// <summary>
    /// 界面关闭.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
    }

    public override void OnReturn()
    {
        base.OnReturn();
        // After the base return handling, tells the guild stage's camera controller to tween with
        // false.
        GuildStage.guildControl.CameraTween(false);
    }

    #endregion

    #region 私有方法

    // 刷新工会界面.
    private void RefreshGuildView()
    {
        // Remaining personal donation, also refreshed in OnRefreshMember when the update concerns
        // the local player.
        donate.text = PluginSingleton<GuildMgr>.Instance.memberInfo.leftDonate.ToString();
        RefIcon.SetGuildIcon(guildIcon, PluginSingleton<GuildMgr>.Instance.guildInfo.icon);
        guildName.text = PluginSingleton<GuildMgr>.Instance.guildInfo.name + " " + string.Format(GameMessage.GetLang("GUILD_LEVEL"), PluginSingleton<GuildMgr>.Instance.guildInfo.guildLevel.Level);
        guildID.text = PluginSingleton<GuildMgr>.Instance.guildInfo.sid.ToString();
        guildNotice.text = PluginSingleton<GuildMgr>.Instance.guildInfo.desc;
        guildRank.text = PluginSingleton<GuildMgr>.Instance.guildInfo.rank.ToString();

        // A president cannot leave, so the leave button is hidden for that job; RefreshMember
        // reapplies this rule.
        buttonLeave.gameObject.SetActive(PluginSingleton<GuildMgr>.Instance.memberInfo.jobInfo.GuildJob != GuildJob.President);
        buttonManage.gameObject.SetActive(PluginSingleton<GuildMgr>.Instance.memberInfo.jobInfo.ViewGuildManage != 0);
        // Arrow appears only when both conditions hold, e.g. hidden for a president even with
        // manage rights.
        sptArrow.gameObject.SetActive(PluginSingleton<GuildMgr>.Instance.memberInfo.jobInfo.GuildJob != GuildJob.President && PluginSingleton<GuildMgr>.Instance.memberInfo.jobInfo.ViewGuildManage != 0);

        RefGuildLevel level = PluginSingleton<GuildMgr>.Instance.guildInfo.guildLevel;
        // Below the max level the bar shows progress toward the upgrade, e.g. historyDonate 300
        // and UpgradeValue 1000 give 0.3 and "300/1000".
        if (level.Level < RefGuildLevel.MaxLevel)
        {
            donateProgress.value = (float)PluginSingleton<GuildMgr>.Instance.guildInfo.historyDonate / (float)level.UpgradeValue;
            donateValue.text = string.Format("{0}/{1}", PluginSingleton<GuildMgr>.Instance.guildInfo.historyDonate, level.UpgradeValue);
        }
        else
        {
            // At the max level there is no next threshold, so the bar is full and only the total
            // is shown.
            donateProgress.value = 1;
            donateValue.text = PluginSingleton<GuildMgr>.Instance.guildInfo.historyDonate.ToString();
        }
        // Members are counted from the GuildMgr cache, not from the rows built here.
        RefreshGuildCount(PluginSingleton<GuildMgr>.Instance.memberList.Count, level.MaxMemberAmount);
    }

    // 刷新成员列表界面.
    private void RefreshMemberListView()
    {
        // Keys are copied first because DelMember removes entries, and a Dictionary cannot be
        // changed while its keys are being enumerated.
        List<long> members = new List<long>(memberList.Keys);
        foreach (long sid in members)
        {
            // Any row whose cid is no longer in GuildMgr's list is destroyed.
            if (!PluginSingleton<GuildMgr>.Instance.memberList.ContainsKey(sid))
            {
                DelMember(sid);
            }
        }
        // Updates existing rows and creates rows for new members.
        foreach (GuildMemberInfo info in PluginSingleton<GuildMgr>.Instance.memberList.Values)
        {
            RefreshMember(info);
        }
        // Repositions the table at once, after all row changes.
        memberTable.Reposition();
        RefreshGuildCount(PluginSingleton<GuildMgr>.Instance.memberList.Count, PluginSingleton<GuildMgr>.Instance.guildInfo.guildLevel.MaxMemberAmount);
    }

    // 刷新成员.
    private void RefreshMember(GuildMemberInfo _data)
    {
        // A null member does nothing here; no row is created or changed.
        if (_data == null)
            return;
        GuildMemberGroup group = null;
        // A row is built only on first sight of a cid; later calls reuse it and only refresh its
        // values.
        if (!memberList.TryGetValue(_data.cid, out group))
        {
            group = new GuildMemberGroup();
            // The clone is parented under the table so that UITable lays it out and sorts it with
            // the others.
            GameObject memberObj = NGUITools.AddChild(memberTable.gameObject, memberPrefab);
            memberObj.SetActive(true);
            group.InitGroup(memberObj);
            memberList.Add(_data.cid, group);
        }
        group.SetGroupValue(_data);
        // Marks the table for repositioning so the row is re-sorted after its name changes in
        // SetGroupValue.
        memberTable.repositionNow = true;
        // Reapplies the leave button and arrow rules from RefreshGuildView each time a member row
        // is refreshed.
        buttonLeave.gameObject.SetActive(PluginSingleton<GuildMgr>.Instance.memberInfo.jobInfo.GuildJob != GuildJob.President);
        sptArrow.gameObject.SetActive(PluginSingleton<GuildMgr>.Instance.memberInfo.jobInfo.GuildJob != GuildJob.President && PluginSingleton<GuildMgr>.Instance.memberInfo.jobInfo.ViewGuildManage != 0);
    }

    // 删除成员.
    private void DelMember(long _cid)
    {
        // Unknown cids are ignored, so a delete for a member without a row does nothing.
        if (memberList.ContainsKey(_cid))
        {
            // Destroys the row's GameObject before dropping the entry, so no orphaned row stays in
            // the table.
            memberList[_cid].parent.Destroy();
            memberList.Remove(_cid);
            memberTable.repositionNow = true;
        }
    }

    private void ManageGuild()
    {
        // The button is already hidden without manage rights, but the handler checks again and
        // shows a message instead of opening.
        if (PluginSingleton<GuildMgr>.Instance.memberInfo.jobInfo.ViewGuildManage != 0)
        {
            BaseWindowWrapper<GuildManageWindow>.Open();
        }
        else
        {
            GameMessage.ShowMessage("LowGuildJob");
        }
    }

    private void GuildMercenary()
    {
        // Asks the server for the mercenary list, then opens the mercenary window at once without
        // waiting for the reply.
        PluginSingleton<GuildMercenaryMgr>.Instance.Send_QueryGuildMercenaryList();
        BaseWindowWrapper<GuildMercenaryWindow>.Open();
    }

    private void LeaveGuild()
    {
        // During guild war signup, a player that IsSignupPointDefend reports for their id gets an
        // info prompt and cannot leave.
        if (PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.state == GuildWarState.SIGNUP)
        {
            if (PluginSingleton<GuildWarMgr>.Instance.IsSignupPointDefend(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id))
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("$GuildWarquit"), UnityEngineExtends.DoNothing, null);
                return;
            }
        }
        else if (PluginSingleton<GuildWarMgr>.Instance.guildWarInfo.state == GuildWarState.FINAL)
        {
            // During the finals, leaving is blocked if the player's guild appears in the match
            // info.
            if (PluginSingleton<GuildFinalMgr>.Instance.matchInfo.GetMatchGuild(PluginSingleton<GuildMgr>.Instance.longGuildId) != null)
            {
                BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("$GuildFinalquit"), UnityEngineExtends.DoNothing, null);
                return;
            }
        }
        // If neither block applies, a prompt is shown with Send_LeaveGuild as its first callback
        // and a no-op as its second, so the leave request is only sent through that prompt.
        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("LeaveGuildWaring"), PluginSingleton<GuildMgr>.Instance.Send_LeaveGuild, UnityEngineExtends.DoNothing);
    }

    private void ViewGuildRank()
    {
        PluginSingleton<GuildMgr>.Instance.Send_QueryGuildRankList();
    }

    // 刷新人数.
    private void RefreshGuildCount(params object[] _objs)
    {
        // Expects at least two arguments: current count then maximum, e.g. (18, 30) shows "18/30".
        // Called directly and through WinMsg RefreshGuildCount.
        memberCount.text = string.Format("{0}/{1}", _objs[0], _objs[1]);
    }

    #endregion

    #region 监听

    // 公会信息.
    private void OnGetGuildInfo(NetworkPacket _msg)
    {
        RefreshGuildView();
    }

    private void OnRefreshMember(NetworkPacket _msg)
    {
        S_RefreshMemberInfo.data data = _msg.GetPacketData<S_RefreshMemberInfo.data>();
        // The packet's member must already be in GuildMgr.memberList, since the Dictionary indexer
        // throws when the cid is missing.
        RefreshMember(PluginSingleton<GuildMgr>.Instance.memberList[data.member.cid]);
        // Only the local player's own update changes the remaining-donation label at the top.
        if(data.member.cid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id)
            donate.text = PluginSingleton<GuildMgr>.Instance.memberInfo.leftDonate.ToString();
    }

    private void OnDelMember(NetworkPacket _msg)
    {
        S_DelMember.data data = _msg.GetPacketData<S_DelMember.data>();
        // Removes the row of the deleted member, if one exists.
        DelMember(data.cid);
    }

    private void OnGetMemberList(NetworkPacket _msg)
    {
        // Member list replies rebuild the whole list against the cache, adding and removing rows.
        RefreshMemberListView();
    }

    private void OnQueryGuildRankList(NetworkPacket _msg)
    {
        // Opens the rank window only after the rank list reply arrives; the window reads
        // guildRankList from GuildMgr.
        BaseWindowWrapper<GuildRankWindow>.Open();
    }

    /// <summary>
    /// The packet is unused; both badges are recomputed from GuildMgr each time.
    /// </summary>
    private void RefreshTag(NetworkPacket _msg)
    {
        // 处理请求
        requestTag.SetActive(PluginSingleton<GuildMgr>.Instance.ShowRequestTip());
        // 处理雇佣
        lblFriendTag.SetActive(PluginSingleton<GuildMgr>.Instance.ShowSelfMercenaryTip());
    }

    #endregion

    #region 组合类

    /// <summary>
    /// One member row: the player portrait group plus state, job, power, donation, war count, VIP
    /// and worship controls.
    /// </summary>
    public class GuildMemberGroup : UIGroup
    {
        public UIPlayerGroup playerGroup = new UIPlayerGroup();
        public UILabelEx state;     // 状态.
        public UILabelEx job;       // 职位.
        public UIButton worship;    // 膜拜按钮.
        public UIToggle memberOnline;    // 在线状态.
        private UILabelEx lblPower; // 战斗力.
        private UILabelEx lblTodayDonate; // 今日捐献数
        private UILabelEx lblWarFightTimes; // 公会战参战次数.
        private UILabelEx lblVip;   // VIP标识.

        private GuildMemberInfo memberInfo;

        /// <summary>
        /// Original color of the state label, used again for online members after offline ones are
        /// grayed.
        /// </summary>
        private Color defaultColor;     // 默认颜色.

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            groupButton = _parent.AddMissingComponent<UIEventTrigger>();
            playerGroup.InitGroup(_parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
            state = _parent.GetChildControl<UILabelEx>("Lbl_State");
            job = _parent.GetChildControl<UILabelEx>("Lbl_Job");
            worship = _parent.GetChildControl<UIButton>("Btn_Worship");
            lblVip = _parent.GetChildControl<UILabelEx>("Spt_Vip");
            lblPower = _parent.GetChildControl<UILabelEx>("Lbl_Power");
            lblTodayDonate = _parent.GetChildControl<UILabelEx>("Lbl_Produce");
            lblWarFightTimes = _parent.GetChildControl<UILabelEx>("Lbl_WarFightTime");
            defaultColor = state.color;
            // The online toggle is only looked up when ruMemberOnline is set; SetGroupValue uses
            // the same flag before touching it.
            if (PluginSingleton<VersionMgr>.Instance.ruMemberOnline)
            {
                memberOnline = _parent.GetChildControl<UIToggle>("Tge_OLOrNot");
            }
        }

        public void SetGroupValue(GuildMemberInfo _data)
        {
            // sid falls back to 0 for null data; WorshipPlayer sends this sid.
            sid = _data != null ? _data.cid : 0;
            memberInfo = _data;
            if (_data == null)
            {
                ClearGroup();
                return;
            }
            playerGroup.SetGroupValue(_data);
            // Clears the click delegates of the portrait group so that clicks on the row go
            // through groupButton instead.
            playerGroup.groupButton.onClick.Clear();
            // Name is five-digit job ID plus int.MaxValue minus team level, so alphabetic order
            // puts lower job IDs first and, within a job, higher levels first. For job 2 and level
            // 40 the name is "00002" + "2147483607"; the second part already has ten digits, so D5
            // adds no padding.
            parent.name = _data.jobInfo.GuildJobID.ToString("D5") + (int.MaxValue - _data.teamLevel).ToString("D5");
            // Offline members show the time since lastOnlineTime, measured against VersionMgr's
            // current time.
            state.text = _data.isOnline ? RefLanguage.GetLang("$Win_GuildInfo_StateOnline") : string.Format(RefLanguage.GetLang("GuildOffLine"), TimeUtil.TimeStampToMaxDesc(_data.lastOnlineTime, PluginSingleton<VersionMgr>.Instance.Now));
            state.color = _data.isOnline ? defaultColor : Color.gray;
            // When the job's name is not meant to show, the label gets four spaces instead of a
            // job name.
            job.text = _data.jobInfo.ShowName ? GameMessage.GetLang(_data.jobInfo.JobName) : "    ";
            // Worship is offered only for other members whose team level is at least the player's
            // own.
            worship.gameObject.SetActive(_data.cid != PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id && _data.teamLevel >= PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel);
            EventDelegate.Add(worship.onClick, WorshipPlayer);
            EventDelegate.Add(groupButton.onClick, OpenGuildMemberInfo);
            lblVip.text = PluginSingleton<GeneralDefine>.Instance.GetVIPIcon(_data.vipLevel);
            lblPower.text = RefLanguage.GetLang("$Win_TeamInfo_Power") + _data.fightPower;
            lblTodayDonate.text = RefLanguage.GetLang("GuildTodayDonate") + _data.todayDonate;
            lblWarFightTimes.text = string.Format(RefLanguage.GetLang("GuildWarTimes"), _data.todayJoinWarCount);

            if (PluginSingleton<VersionMgr>.Instance.ruMemberOnline)
            {
                // Activates the online toggle and sets it from isOnline.
                memberOnline.gameObject.SetActive(true);
                memberOnline.value = _data.isOnline;
            }
        }

        protected override void ClearGroup()
        {
            base.ClearGroup();
        }

        private void WorshipPlayer()
        {
            // Opens worship for the member this row was last set to, through sid.
            BaseWindowWrapper<GuildWorshipWindow>.instance.OpenWorshipPlayer(sid);
        }

        private void OpenGuildMemberInfo()
        {
            // Clicking one's own row shows a message instead of the player info window.
            if (memberInfo.cid != PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id)
            {
                BaseWindowWrapper<ChatInfoWindow>.instance.Open(memberInfo);
            }
            else
            {
                GameMessage.ShowMessage("DontClickSelf");
            }
        }
    }

    #endregion
}
