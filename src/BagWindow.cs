/// <summary>
/// The bag, opened beside the resource bar.
/// </summary>
public class BagWindow : ScreenWindow<BagWindow>
{
    public BagWindow() : base(ToggleWindow.Pack)
    {
    }
}
