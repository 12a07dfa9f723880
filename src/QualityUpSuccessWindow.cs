/// <summary>
/// The card's rune quality-up result.
/// </summary>
public class QualityUpSuccessWindow : PopupWindow<QualityUpSuccessWindow>
{
    public void SetData(CardInfo _card)
    {
        DoOpen();
    }
}
