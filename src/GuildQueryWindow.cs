/// <summary>
/// The guild search screen for a player without a guild, opened beside the resource bar.
/// </summary>
public class GuildQueryWindow : ScreenWindow<GuildQueryWindow>
{
    public GuildQueryWindow() : base(ToggleWindow.GuildQuery)
    {
    }
}
