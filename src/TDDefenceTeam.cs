/// <summary>
/// One of a tower-defence mine's three defence teams, with its guardian.
/// </summary>
public class TDDefenceTeam
{
    public CardTeamData team;
    public GuardianInfo guardianInfo;
}
