/// <summary>
/// The element wheel screen, opened beside the resource bar.
/// </summary>
public class SpecialDivinationElementWindow : ScreenWindow<SpecialDivinationElementWindow>
{
    public SpecialDivinationElementWindow() : base(ToggleWindow.ElementDivination)
    {
    }
}
