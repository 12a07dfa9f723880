/// <summary>
/// The levels of one element.
/// </summary>
public class ElementWindow : ScreenWindow<ElementWindow>
{
    public ElementWindow() : base(ToggleWindow.ElementLevelList)
    {
    }
}
