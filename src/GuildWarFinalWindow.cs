using UnityEngine;

/// <summary>
/// The battlefield of one guild war finals match: it holds the match and its battlefield (which the
/// reply to GuildFinalMgr.Send_QueryBattlefieldInfo fills) and leads to the match's screens: own
/// guild's points, the rival guild to attack, the two PvE bosses, the ranking and the prizes.
/// </summary>
public class GuildWarFinalWindow : ScreenWindow<GuildWarFinalWindow>
{
    public MatchTeamInfo matchTeamInfo;
    public GuildBattlefield battlefieldInfo;

    public GuildWarFinalWindow() : base(ToggleWindow.GuildWarPvpResult)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_MyGuild").onClick,
            () => BaseWindowWrapper<GuildWarFinalPointWindow>.instance.OpenGuildBattleInfo(OwnGuild(true)));
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_EnemyGuild").onClick,
            () => BaseWindowWrapper<GuildWarFinalEnemyPointWindow>.instance.PrepareAttackGuild(OwnGuild(false)));
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_PVE1").onClick,
            () => BaseWindowWrapper<GuildWarFinalPVEWindow>.instance.OpenGuildFinalPVEWindow(1));
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_PVE2").onClick,
            () => BaseWindowWrapper<GuildWarFinalPVEWindow>.instance.OpenGuildFinalPVEWindow(2));
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Rank").onClick, GuildWarFinalRankWindow.Open);
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Reward").onClick, GuildWarFinalRewardWindow.Open);
    }

    /// <summary>Opens the battlefield of the match, whose battlefield has just been received.</summary>
    public void OpenBattlefeildWindow(MatchTeamInfo _matchInfo)
    {
        matchTeamInfo = _matchInfo;
        OpenScreen();
    }

    /// <summary>The local guild's side of the battlefield (_own) or the other side.</summary>
    GuildBattleInfo OwnGuild(bool _own)
    {
        bool attackIsOwn = battlefieldInfo.attackGuild.guildId == PluginSingleton<GuildMgr>.Instance.longGuildId;
        return attackIsOwn == _own ? battlefieldInfo.attackGuild : battlefieldInfo.defendGuild;
    }
}
