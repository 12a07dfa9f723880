/// <summary>
/// The guild dungeon stages screen.
/// </summary>
public class GuildStageWindow : ScreenWindow<GuildStageWindow>
{
    public GuildStageWindow() : base(ToggleWindow.GuildStage)
    {
    }
}
