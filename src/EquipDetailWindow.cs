/// <summary>
/// One equipment's screen.
/// </summary>
public class EquipDetailWindow : ScreenWindow<EquipDetailWindow>
{
    public EquipDetailWindow() : base(ToggleWindow.EquipInfo)
    {
    }
}
