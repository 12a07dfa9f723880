/// <summary>
/// The guardian buffs of a team.
/// </summary>
public class TeamGuardianWindow : PopupWindow<TeamGuardianWindow>
{
    public void OnShowGuardianTeambuff(CardTeamData _team)
    {
        DoOpen();
    }
}
