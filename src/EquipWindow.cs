/// <summary>
/// The equipment screen.
/// </summary>
public class EquipWindow : ScreenWindow<EquipWindow>
{
    public EquipWindow() : base(ToggleWindow.Equip)
    {
    }

    public void OpenWindow()
    {
        OpenScreen();
    }
}
