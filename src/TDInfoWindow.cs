/// <summary>
/// The tower defence mines screen, opened beside the resource bar.
/// </summary>
public class TDInfoWindow : ScreenWindow<TDInfoWindow>
{
    public TDInfoWindow() : base(ToggleWindow.TDInfo)
    {
    }
}
