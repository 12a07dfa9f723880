/// <summary>
/// The world boss screen, opened beside the resource bar.
/// </summary>
public class WorldBossWindow : ScreenWindow<WorldBossWindow>
{
    public WorldBossWindow() : base(ToggleWindow.WorldBoss)
    {
    }
}
