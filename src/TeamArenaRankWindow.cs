/// <summary>
/// The ladder arena ranking.
/// </summary>
public class TeamArenaRankWindow : PopupWindow<TeamArenaRankWindow>
{
}
