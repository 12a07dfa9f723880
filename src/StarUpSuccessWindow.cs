/// <summary>
/// The card's star-up result.
/// </summary>
public class StarUpSuccessWindow : PopupWindow<StarUpSuccessWindow>
{
    public void CardStarUpSuccess(CardInfo _card)
    {
        DoOpen();
    }
}
