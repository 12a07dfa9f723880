/// <summary>
/// The tower defence map, the screen a tower defence fight returns to.
/// </summary>
public class TDMapViewWindow : ScreenWindow<TDMapViewWindow>
{
    public TDMapViewWindow() : base(ToggleWindow.TDMapView)
    {
    }
}
