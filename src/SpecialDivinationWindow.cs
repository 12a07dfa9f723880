/// <summary>
/// The card-guide draw screen, opened beside the resource bar.
/// </summary>
public class SpecialDivinationWindow : ScreenWindow<SpecialDivinationWindow>
{
    public SpecialDivinationWindow() : base(ToggleWindow.PVPDivination)
    {
    }
}
