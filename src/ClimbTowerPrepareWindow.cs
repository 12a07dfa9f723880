/// <summary>
/// The endless tower preparation, opened as a screen of its own.
/// </summary>
public class ClimbTowerPrepareWindow : PopupWindow<ClimbTowerPrepareWindow>
{
}
