/// <summary>
/// The activity tower preparation, opened as a screen of its own.
/// </summary>
public class ClimbTowerPrepareEnWindow : PopupWindow<ClimbTowerPrepareEnWindow>
{
}
