/// <summary>
/// The ladder arena opponent found.
/// </summary>
public class TeamArenaRivalWindow : PopupWindow<TeamArenaRivalWindow>
{
}
