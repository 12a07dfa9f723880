/// <summary>
/// The adventure chapters screen.
/// </summary>
public class RiskLevelsWindow : ScreenWindow<RiskLevelsWindow>
{
    public RiskLevelsWindow() : base(ToggleWindow.LevelList)
    {
    }

    /// <summary>Opens the screen; the chapter list of _type is not shown.</summary>
    public void OpenRiskLevelWindow(AdventureType _type)
    {
        OpenScreen();
    }
}
