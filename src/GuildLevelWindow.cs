/// <summary>
/// The levels of a guild dungeon, opened once their list has arrived.
/// </summary>
public class GuildLevelWindow : ScreenWindow<GuildLevelWindow>
{
    public GuildLevelWindow() : base(ToggleWindow.GuildLevel)
    {
    }

    public void OpenGuildLevel(int _refID)
    {
        OpenScreen();
    }
}
