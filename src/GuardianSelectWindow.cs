/// <summary>
/// The guardian chooser of a card (the card's sid).
/// </summary>
public class GuardianSelectWindow : PopupWindow<GuardianSelectWindow>
{
    public void OnOpenSelectWindow(long _sid)
    {
        DoOpen();
    }
}
