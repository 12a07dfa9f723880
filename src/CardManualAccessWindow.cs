/// <summary>
/// Where a card can be got.
/// </summary>
public class CardManualAccessWindow : PopupWindow<CardManualAccessWindow>
{
    public void OpenTheWindow(RefCard _card)
    {
        DoOpen();
    }
}
