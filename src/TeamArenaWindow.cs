/// <summary>
/// The ladder arena screen, opened beside the resource bar.
/// </summary>
public class TeamArenaWindow : ScreenWindow<TeamArenaWindow>
{
    public TeamArenaWindow() : base(ToggleWindow.LadderArena)
    {
    }
}
