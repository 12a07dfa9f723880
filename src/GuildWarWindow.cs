/// <summary>
/// The guild war screen, opened beside the resource bar.
/// </summary>
public class GuildWarWindow : ScreenWindow<GuildWarWindow>
{
    public GuildWarWindow() : base(ToggleWindow.GuildWarPveResult)
    {
    }
}
