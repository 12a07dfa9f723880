/// <summary>
/// The card draw screen, opened once the draw info has arrived.
/// </summary>
public class DivinationWindow : ScreenWindow<DivinationWindow>
{
    public DivinationWindow() : base(ToggleWindow.Plant)
    {
    }

    public void OpenDivinationWindow()
    {
        OpenScreen();
    }
}
