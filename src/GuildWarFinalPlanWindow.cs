/*
 * Shows the guild finals bracket: the two semifinals, the final and the third-place match. It also
 * shows a per-frame countdown label driven by the current stage of the event. Each bracket row is
 * a GuildMatchGroup that holds one MatchTeamInfo and two MatchGuild sub-rows for the opposing
 * guilds. The row labels its match as not begun, underway or ended, and highlights its battlefield
 * button when the local guild is playing. Pressing that button queries fresh battlefield data and
 * opens the battlefield window only after the reply arrives. A successful match-info reply redraws
 * all four rows from GuildFinalMgr.matchInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

/// <summary>
/// 公会战赛程界面
/// </summary>
public class GuildWarFinalPlanWindow : BaseWindowWrapper<GuildWarFinalPlanWindow>
{
    private UIButton btnClose;
    private UIButton btnRule;
    private UILabelEx matchTime;

    /// <summary>
    /// One row per bracket match. RefreshMatchView binds each row to the match of the same name in
    /// matchInfo.
    /// </summary>
    private GuildMatchGroup matchGroup14 = new GuildMatchGroup();
    private GuildMatchGroup matchGroup23 = new GuildMatchGroup();
    private GuildMatchGroup matchGroupfinal = new GuildMatchGroup();
    private GuildMatchGroup matchGroupthird = new GuildMatchGroup();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(btnClose.onClick, OnReturn);

        btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        // Opens the rule window with the guild-war-final rule set.
        EventDelegate.Add(btnRule.onClick, delegate { BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.GuildWarFinal); });

        matchTime = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");

        matchGroup14.InitGroup(uiPrefab.GetChildControl<Transform>("GuildList14").gameObject);
        matchGroup23.InitGroup(uiPrefab.GetChildControl<Transform>("GuildList23").gameObject);
        matchGroupfinal.InitGroup(uiPrefab.GetChildControl<Transform>("GuildListFinal").gameObject);
        matchGroupthird.InitGroup(uiPrefab.GetChildControl<Transform>("GuildListThird").gameObject);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // The handler and the per-frame UpdateTime hook are both removed in OnPreClose. Each
        // successful match-info reply redraws the bracket.
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)MessageType.GUILD_FINAL_START, (byte)S2C_GuildFinalsS.S_GuildFinals_QueryMatchInfo, S0a50_FinalMatchInfo);

        // 会有一个倒计时不能开的时间
        EventDelegate.Add(WindowManager.Instance.onUpdate, UpdateTime);
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // Draws the bracket from the match info the manager already holds. A later reply redraws
        // it again.
        RefreshMatchView();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)MessageType.GUILD_FINAL_START, (byte)S2C_GuildFinalsS.S_GuildFinals_QueryMatchInfo, S0a50_FinalMatchInfo);

        EventDelegate.Remove(WindowManager.Instance.onUpdate, UpdateTime);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    private void RefreshMatchView()
    {
        // The rows re-read matchInfo each time, so they always reflect the manager's latest data.
        matchGroup14.SetGroupValue(PluginSingleton<GuildFinalMgr>.Instance.matchInfo.semifinal14);
        matchGroup23.SetGroupValue(PluginSingleton<GuildFinalMgr>.Instance.matchInfo.semifinal23);
        matchGroupfinal.SetGroupValue(PluginSingleton<GuildFinalMgr>.Instance.matchInfo.finalMatch);
        matchGroupthird.SetGroupValue(PluginSingleton<GuildFinalMgr>.Instance.matchInfo.thirdMatch);
    }

    private void UpdateTime()
    {
        var matchInfo = PluginSingleton<GuildFinalMgr>.Instance.matchInfo;
        // Each running stage shows its label followed by the time left until dueTime, formatted by
        // SecondsToTime_Twe. In WaitFourMatch, for example, the semifinal waiting text is followed
        // by the countdown.
        switch (matchInfo.matchState)
        {
            case GuildFinalState.WaitFourMatch:
                matchTime.text = GameMessage.GetLang("WaitSemifinalsTime") + TimeUtil.SecondsToTime_Twe(matchInfo.dueTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds);
                break;
            case GuildFinalState.FourMatch:
                matchTime.text = GameMessage.GetLang("SemifinalsTime") + TimeUtil.SecondsToTime_Twe(matchInfo.dueTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds);
                break;
            case GuildFinalState.WaitFinalMatch:
                matchTime.text = GameMessage.GetLang("WaitFinalsTime") + TimeUtil.SecondsToTime_Twe(matchInfo.dueTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds);
                break;
            case GuildFinalState.FinalMatch:
                matchTime.text = GameMessage.GetLang("FinalsTime") + TimeUtil.SecondsToTime_Twe(matchInfo.dueTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds);
                break;
            // After the event ends, the label shows only the closing text with no countdown.
            case GuildFinalState.End:
                matchTime.text = GameMessage.GetLang("GuildFinalClose");
                break;
            // For any other state the label keeps whatever it last showed.
            default:
                break;
        }
    }

    private void S0a50_FinalMatchInfo(NetworkPacket _msg)
    {
        var msgData = _msg.GetPacketData<c2g.S_GuildFinals_QueryMatchInfo.data>();

        if (msgData.res == core.ProtoEnum.GeneralErrorResult.ErrorResultOK)
        {
            RefreshMatchView();
        }
    }

    /// <summary>
    /// One bracket row. It remembers its MatchTeamInfo so the battlefield button knows which match
    /// to open.
    /// </summary>
    public class GuildMatchGroup : UIGroup
    {
        public UIButton viewBattlefield;
        public UILabelEx battleContent;
        private MatchTeamInfo matchTeamInfo;

        public MatchGuild attackGuild = new MatchGuild();
        public MatchGuild defendGuild = new MatchGuild();

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            viewBattlefield = parent.GetChildControl<UIButton>("Btn_ViewBattlefield");
            EventDelegate.Add(viewBattlefield.onClick, ViewBattlefield);
            battleContent = parent.GetChildControl<UILabelEx>("Btn_ViewBattlefield/Lbl_Open");

            attackGuild.InitGroup(parent.GetChildControl<Transform>("Guild1").gameObject);
            defendGuild.InitGroup(parent.GetChildControl<Transform>("Guild2").gameObject);
        }

        public void SetGroupValue(MatchTeamInfo _matchInfo)
        {
            matchTeamInfo = _matchInfo;

            // The manager decides whether the match's battlefield can be viewed. The row only
            // mirrors that as the button's enabled state.
            viewBattlefield.isEnabled = PluginSingleton<GuildFinalMgr>.Instance.IsMatchValid(_matchInfo.matchType);

            var matchState = PluginSingleton<GuildFinalMgr>.Instance.GetMatchState(_matchInfo.matchType);
            // Match state 0 reads as not begun and 1 as underway. Any other value reads as ended.
            if (matchState == 0)
            {
                battleContent.text = "$GuildFinal_NotBegin";
            }
            else if (matchState == 1)
            {
                battleContent.text = "$GuildFinal_Underway";
            }
            else
            {
                battleContent.text = "$GuildFinal_End";
            }

            // 进行中，且是自己的公会参与，那么高亮为进入状态
            if (matchState == 1 && _matchInfo.SelfGuildMatch())
            {
                // An underway match involving the local guild plays an effect on the button.
                // Semifinals use one effect, and the final and third-place match use the other. In
                // every other case the effect is stopped, so a row whose state changes does not
                // keep a stale highlight.
                if (_matchInfo.matchType == GuildMatchType.SemiFinal_14 || _matchInfo.matchType == GuildMatchType.SemiFinal_23)
                {
                    UIWidgetEffect.BeginEffect(GuildWarFinalPlanWindow.instance, "UI_guildwar_02", viewBattlefield.gameObject, true);
                }
                else
                {
                    UIWidgetEffect.BeginEffect(GuildWarFinalPlanWindow.instance, "UI_guildwar_01", viewBattlefield.gameObject, true);
                }
            }
            else
            {
                UIWidgetEffect.StopEffect(viewBattlefield.gameObject);
            }

            // The attacker and defender ids are resolved to guild entries through matchInfo. The
            // winner id is passed on so each sub-row can set its own result mark.
            attackGuild.SetGroupValue(PluginSingleton<GuildFinalMgr>.Instance.matchInfo.GetMatchGuild(_matchInfo.attackGuild), _matchInfo.winner);
            defendGuild.SetGroupValue(PluginSingleton<GuildFinalMgr>.Instance.matchInfo.GetMatchGuild(_matchInfo.defendGuild), _matchInfo.winner);
        }

        /// <summary>
        /// Sends the battlefield query and waits for the reply before opening anything, so the
        /// battlefield window is built from fresh data rather than a stale copy.
        /// </summary>
        public void ViewBattlefield()
        {
            // 先同步对应的战场信息，这时候防止有分区同步，同步到客户端的是旧数据，所以获取还是需要及时的防止提示
            PluginSingleton<GuildFinalMgr>.Instance.Send_QueryBattlefieldInfo(matchTeamInfo.matchType);
            // The third argument registers IntoBattlefield as a one-shot NGUI callback. It fires
            // on the next battlefield reply and is then removed, so repeated presses do not pile
            // up callbacks.
            EventDelegate.Add(PluginSingleton<GuildFinalMgr>.Instance.GetBattlefieldCall, IntoBattlefield, true);
        }

        public void IntoBattlefield()
        {
            GuildWarFinalWindow.instance.OpenBattlefeildWindow(matchTeamInfo);
        }

        /// <summary>
        /// One guild inside a bracket row, showing its icon, name, server number and win or lose
        /// mark.
        /// </summary>
        public class MatchGuild : UIGroup
        {
            public Int64 sid;
            public UISprite guildIcon;
            public UILabelEx guildName;
            public UILabelEx serverName;
            public UISprite winMark;
            public UISprite loseMark;

            public override void InitGroup(GameObject _parent)
            {
                base.InitGroup(_parent);

                guildIcon = parent.GetChildControl<UISprite>("Spt_Icon");
                guildName = parent.GetChildControl<UILabelEx>("Lbl_Name");
                serverName = parent.GetChildControl<UILabelEx>("Lbl_Server");
                winMark = parent.GetChildControl<UISprite>("Spt_Win");
                loseMark = parent.GetChildControl<UISprite>("Spt_Lose");
            }

            public void SetGroupValue(GuildWarRankInfo _guildInfo, Int64 _winGuildId)
            {
                // A missing guild hides the sub-row and sets sid to 0, for example an undecided
                // finalist before the semifinals end.
                sid = _guildInfo != null ? _guildInfo.sid : 0;
                parent.SetActive(_guildInfo != null);
                if (_guildInfo == null)
                {
                    return;
                }

                RefIcon.SetGuildIcon(guildIcon, _guildInfo.icon);
                guildName.text = _guildInfo.name;
                serverName.text = Singleton<LoginMgr>.Instance.GetServerNumber(_guildInfo.serverId);
                // The winner id 0 means no result yet, so neither mark shows. With a winner of 5,
                // the guild with sid 5 gets the win mark and its opponent, with sid 7 for example,
                // gets the lose mark.
                winMark.gameObject.SetActive(_guildInfo.sid == _winGuildId);
                loseMark.gameObject.SetActive(_winGuildId > 0 && _guildInfo.sid != _winGuildId);
            }
        }
    }
}
