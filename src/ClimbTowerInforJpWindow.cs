/// <summary>
/// The activity tower screen, opened beside the resource bar.
/// </summary>
public class ClimbTowerInforJpWindow : ScreenWindow<ClimbTowerInforJpWindow>
{
    public ClimbTowerInforJpWindow() : base(ToggleWindow.ClimbTowerJpWindow)
    {
    }
}
