/// <summary>
/// The sky arena screen, opened beside the resource bar.
/// </summary>
public class SkyArenaWindow : ScreenWindow<SkyArenaWindow>
{
    public SkyArenaWindow() : base(ToggleWindow.SkyArena)
    {
    }
}
