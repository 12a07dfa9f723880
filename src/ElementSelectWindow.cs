/// <summary>
/// The element levels chooser, opened beside the resource bar.
/// </summary>
public class ElementSelectWindow : ScreenWindow<ElementSelectWindow>
{
    public ElementSelectWindow() : base(ToggleWindow.Element)
    {
    }
}
