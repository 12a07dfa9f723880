/// <summary>
/// The boss challenge screen, opened beside the resource bar.
/// </summary>
public class BossLevelWindow : ScreenWindow<BossLevelWindow>
{
    public BossLevelWindow() : base(ToggleWindow.Boss)
    {
    }
}
