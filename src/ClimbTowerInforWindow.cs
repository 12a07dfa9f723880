/// <summary>
/// The endless tower screen, opened beside the resource bar.
/// </summary>
public class ClimbTowerInforWindow : ScreenWindow<ClimbTowerInforWindow>
{
    public ClimbTowerInforWindow() : base(ToggleWindow.ClimbTower)
    {
    }
}
