/// <summary>
/// Shown while the ladder arena looks for an opponent.
/// </summary>
public class TeamArenaSearchWindow : PopupWindow<TeamArenaSearchWindow>
{
}
