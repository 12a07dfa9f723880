using UnityEngine;

/// <summary>
/// The tower defence teams for a mine: the three defence teams kept for the mines (GuildTDMgr's
/// garrison, reply 18/29), each with its power and cards, and Btn_Fight, which fights the mine's
/// defence with them (bus 20). A lost fight's retry comes back to this screen.
/// </summary>
public class TDTeamWindow : PopupWindow<TDTeamWindow>
{
    RefTDMine mine;
    CardTeamData[] teams;
    readonly UITeamDataGroup[] teamViews = new UITeamDataGroup[3];

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        for (int i = 0; i < teamViews.Length; i++)
        {
            teamViews[i] = new UITeamDataGroup();
            teamViews[i].InitGroup(uiPrefab.GetChildControl<Transform>("Team" + (i + 1)).gameObject);
        }
        EventDelegate.Set(uiPrefab.GetChildControl<UIButton>("Btn_Fight").onClick, Fight);
    }

    public void OpenWindow(RefTDMine _mine, CardTeamData[] _teams)
    {
        mine = _mine;
        teams = _teams;
        for (int i = 0; i < teamViews.Length; i++)
        {
            teamViews[i].parent.SetActive(teams[i] != null);
            if (teams[i] != null)
                teamViews[i].SetGroupValue(teams[i]);
        }
        WindowManager.Instance.OpenAndRecordAllOpen<TDTeamWindow>(this);
    }

    void Fight()
    {
        Send.SendMsg((SendType)20, mine, teams);
    }
}
