/// <summary>
/// The card's star language at the highest star.
/// </summary>
public class MaxStarWindow : PopupWindow<MaxStarWindow>
{
    public void OpenWindow(CardInfo _card)
    {
        DoOpen();
    }
}
