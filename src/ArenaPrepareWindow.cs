/// <summary>
/// The arena screen, opened beside the resource bar.
/// </summary>
public class ArenaPrepareWindow : ScreenWindow<ArenaPrepareWindow>
{
    public ArenaPrepareWindow() : base(ToggleWindow.PlayerPVP)
    {
    }
}
