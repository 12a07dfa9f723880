/// <summary>
/// The card atlas, opened beside the resource bar.
/// </summary>
public class CardManualWindow : ScreenWindow<CardManualWindow>
{
    public CardManualWindow() : base(ToggleWindow.CardManual)
    {
    }
}
