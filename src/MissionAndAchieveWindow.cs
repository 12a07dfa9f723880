/// <summary>
/// The daily tasks and achievements screen.
/// </summary>
public class MissionAndAchieveWindow : ScreenWindow<MissionAndAchieveWindow>
{
    public MissionAndAchieveWindow() : base(ToggleWindow.Daily)
    {
    }

    public void DefaultOpen()
    {
        OpenScreen();
    }
}
