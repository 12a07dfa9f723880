using UnityEngine;

/// <summary>
/// The ladder arena screen, opened beside the resource bar: the player's ladder score and grade
/// (11/176), his three ladder teams asked for (3/8), and a search for an opponent (11/181).
/// </summary>
public class TeamArenaWindow : ScreenWindow<TeamArenaWindow>
{
    public TeamArenaWindow() : base(ToggleWindow.LadderArena)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        // Type 2 is the ladder's own search (1 is a friendly fight).
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Search").onClick,
            () => Singleton<ArenaCombatMgr>.Instance.Send_BeginSearchLadderOpponent(2));
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        LadderArenaInfo self = PluginSingleton<LadderArenaMgr>.Instance.ladderInfo;
        RefLadderGrade grade = RefLadderGrade.GetLadderGrade(self.grade);
        uiPrefab.GetChildControl<UILabel>("Lbl_Score").text = self.score.ToString();
        uiPrefab.GetChildControl<UILabel>("Lbl_Grade").text = grade != null ? grade.GetName() : "";
        foreach (CardTeamData team in PluginSingleton<LadderArenaMgr>.Instance.ladderTeamList)
        {
            PluginSingleton<CardTeamMgr>.Instance.Send_GetCardTeam(team.type);
        }
    }
}
