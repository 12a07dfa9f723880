/*
 * Shows one guild's battlefield scoring: its total score, three kill or clear counters with the
 * skill bonus each one unlocks, and a scrolling ranking of member scores. OpenGuildBattleInfo
 * stores the GuildBattleInfo to show before the window opens, and RefreshWnd reads everything from
 * that object. The window draws on open, queries the battlefield again, and redraws on each
 * successful reply. The record button opens the log window and requests that guild's fight
 * records. Rows of the ranking are GuildFinalPlayerGroup, which opens the clicked player's arena
 * team.
 */
using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

/// <summary>
/// 获取积分界面
/// </summary>
public class GuildWarFinalPointWindow : BaseWindowWrapper<GuildWarFinalPointWindow>
{
    private UIButton btnClose;
    private UIButton btnRecord;

    private UILabelEx pvpUnlockSkill;
    private UILabelEx multiUnlockSkill;
    private UILabelEx singleUnlockSkill;

    // 玩家信息
    private UILabelEx guildName;
    private UILabelEx guildScore;
    private UILabelEx pvpKillCount;
    private UILabelEx multiKillCount;
    private UILabelEx singleKillCount;

    // 积分排名
    private PlayerRankList<GuildFinalPlayerGroup> scoreRank = new PlayerRankList<GuildFinalPlayerGroup>();

    /// <summary>
    /// Set only by OpenGuildBattleInfo and read by RefreshWnd and ViewPointRecord.
    /// </summary>
    private GuildBattleInfo guildBattleInfo;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Add(btnClose.onClick, OnReturn);
        btnRecord = uiPrefab.GetChildControl<UIButton>("Btn_Record");
        EventDelegate.Add(btnRecord.onClick, ViewPointRecord);

        // 积分加成
        pvpUnlockSkill = uiPrefab.GetChildControl<UILabelEx>("Buff/Lbl_PVPUnlock");
        multiUnlockSkill = uiPrefab.GetChildControl<UILabelEx>("Buff/Lbl_MultiUnlock");
        singleUnlockSkill = uiPrefab.GetChildControl<UILabelEx>("Buff/Lbl_SingleUnlock");

        // 积分记录
        guildName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title");
        guildScore = uiPrefab.GetChildControl<UILabelEx>("Container_PlayerInfo/Lbl_Score");
        pvpKillCount = uiPrefab.GetChildControl<UILabelEx>("Container_PlayerInfo/Lbl_HeroKill");
        multiKillCount = uiPrefab.GetChildControl<UILabelEx>("Container_PlayerInfo/Lbl_MultiKill");
        singleKillCount = uiPrefab.GetChildControl<UILabelEx>("Container_PlayerInfo/Lbl_SingleKill");

        // The ranking is a scroll list built on the panel and wrap grid under UISv_Player.
        scoreRank.Init(uiPrefab.GetChildControl<UIPanel>("UISv_Player/Panel"), uiPrefab.GetChildControl<UIWrapItem>("UISv_Player/Panel/UIGrid"));

        // The list panel is added to the window's sub-panels.
        subUIPanels.Add(scoreRank.listPanel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((byte)MessageType.GUILD_FINAL_START, (byte)S2C_GuildFinalsS.S_GuildFinals_BattlefieldInfo, S0a51_BattlefieldInfo);

        EventDelegate.Add(Launch.OnClickReturn, OnReturn);

        // The query uses the match type of the match currently open in GuildWarFinalWindow. Its
        // reply is handled by S0a51_BattlefieldInfo.
        PluginSingleton<GuildFinalMgr>.Instance.Send_QueryBattlefieldInfo(GuildWarFinalWindow.instance.matchTeamInfo.matchType);
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        // Draws from the stored GuildBattleInfo right away, before any reply arrives.
        RefreshWnd();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();

        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((byte)MessageType.GUILD_FINAL_START, (byte)S2C_GuildFinalsS.S_GuildFinals_BattlefieldInfo, S0a51_BattlefieldInfo);

        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    private void RefreshWnd()
    {
        // 刷新玩家积分信息
        var playerInfoList = guildBattleInfo.GetAllRank();
        // The guild name is looked up through matchInfo using the battlefield's guild id.
        var guildInfo = PluginSingleton<GuildFinalMgr>.Instance.matchInfo.GetMatchGuild(guildBattleInfo.guildId);

        int pointTotal = 0;
        // The guild score is the sum of all member scores, each cast to int. For example, members
        // with 120 and 80 give 200.
        for (int i = 0; i < playerInfoList.Count; ++i)
        {
            pointTotal += (int)playerInfoList[i].score;
        }

        guildName.text = guildInfo.name;
        guildScore.text = pointTotal.ToString();

        // 刷新积分加成
        var level = 0;
        var nextCount = 0;
        string notUnlockSkillEffect = GameMessage.GetLang("GuildFinal_NoneSkill");

        // Each of the three rows shows the current count over the next threshold, such as "3/5".
        // It also shows the skill text for the reached level, or the no-skill text when the level
        // is 0.
        level = guildBattleInfo.GetPVPCountLevel();
        nextCount = guildBattleInfo.GetPVPNextCount();
        pvpKillCount.text = string.Format("{0}/{1}", guildBattleInfo.pvpCount, nextCount);
        pvpUnlockSkill.text = level > 0 ? RefSkillInfo.GetRefSkillInfo(PluginSingleton<GeneralDefine>.Instance.GuildFinalPVPSkillID).GetSkillDesc(level) : notUnlockSkillEffect;

        level = guildBattleInfo.GetMultiCountLevel();
        nextCount = guildBattleInfo.GetMultiNextCount();
        multiKillCount.text = string.Format("{0}/{1}", guildBattleInfo.multiTrialCount, nextCount);
        multiUnlockSkill.text = level > 0 ? RefSkillInfo.GetRefSkillInfo(PluginSingleton<GeneralDefine>.Instance.GuildFinalMultiSkillID).GetSkillDesc(level) : notUnlockSkillEffect;

        level = guildBattleInfo.GetSingleCountLevel();
        nextCount = guildBattleInfo.GetSingleNextCount();
        singleKillCount.text = string.Format("{0}/{1}", guildBattleInfo.singleTrialCount, nextCount);
        singleUnlockSkill.text = level > 0 ? RefSkillInfo.GetRefSkillInfo(PluginSingleton<GeneralDefine>.Instance.GuildFinalSingleSkillID).GetSkillDesc(level) : notUnlockSkillEffect;

        scoreRank.RefreshListView(playerInfoList);
    }

    private void ViewPointRecord()
    {
        // 先刷新窗口，然后再请求数据
        GuildWarFinalLogWindow.Open();
        // The log window opens first, and the records request is sent afterward for the match and
        // guild shown here.
        PluginSingleton<GuildFinalMgr>.Instance.Send_PointFightRecords(GuildWarFinalWindow.instance.matchTeamInfo.matchType, guildBattleInfo.guildId);
    }

    private void S0a51_BattlefieldInfo(NetworkPacket _msg)
    {
        var msgData = _msg.GetPacketData<c2g.S_GuildFinals_BattlefieldInfo.data>();

        if (msgData.res == core.ProtoEnum.GeneralErrorResult.ErrorResultOK)
        {
            RefreshWnd();
        }
    }

    /// <summary>
    /// Stores the battle info before opening, because RefreshWnd needs it during the open.
    /// </summary>
    public void OpenGuildBattleInfo(GuildBattleInfo _battleInfo)
    {
        this.guildBattleInfo = _battleInfo;

        WindowManager.Instance.OpenAndRecordAllOpen<GuildWarFinalPointWindow>(this);
    }
}

/// <summary>
/// A ranking row whose button opens the clicked player's arena team.
/// </summary>
public class GuildFinalPlayerGroup : PlayerRankGroup
{
    public override void SetGroupValue(ArenaOpponentInfo _arenaInfo)
    {
        base.SetGroupValue(_arenaInfo);

        if (_arenaInfo == null)
        {
            return;
        }

        // Set replaces any earlier click handler instead of adding one, so a row reused by the
        // scroll list keeps a single handler. Empty rows skip this step.
        EventDelegate.Set(playerGroup.groupButton.onClick, OnPlayerClick);
    }

    public void OnPlayerClick()
    {
        // The row's player info is cast back to ArenaOpponentInfo and shown with the arena team
        // type.
        CheckOtherTeamWindow.instance.OpenAssignTeam((ArenaOpponentInfo)playerGroup.playerInfo, TeamType.Arena);
    }
}
