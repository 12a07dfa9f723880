/// <summary>
/// The hero trials screen (exp and gold trials), opened beside the resource bar.
/// </summary>
public class TrialSelectWindow : ScreenWindow<TrialSelectWindow>
{
    public TrialSelectWindow() : base(ToggleWindow.Trail)
    {
    }
}
