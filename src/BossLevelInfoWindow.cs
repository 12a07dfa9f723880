/// <summary>
/// One boss level's screen.
/// </summary>
public class BossLevelInfoWindow : ScreenWindow<BossLevelInfoWindow>
{
    public BossLevelInfoWindow() : base(ToggleWindow.BossLevel)
    {
    }
}
