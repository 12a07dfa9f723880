/// <summary>
/// The screen before a trial fight, opened beside the resource bar.
/// </summary>
public class TrialReadyWindow : ScreenWindow<TrialReadyWindow>
{
    public TrialReadyWindow() : base(ToggleWindow.TrailReady)
    {
    }
}
