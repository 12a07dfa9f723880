/// <summary>
/// The rich risk map screen, opened once the map has arrived.
/// </summary>
public class RichRiskWindow : ScreenWindow<RichRiskWindow>
{
    public RichRiskWindow() : base(ToggleWindow.RichRisk)
    {
    }

    public static void OpenRichRiskWindow()
    {
        instance.OpenScreen();
    }
}
