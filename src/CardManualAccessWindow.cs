/// <summary>
/// Where a card can be got: it hands the card to the item sources window (ItemAccessWindow).
/// </summary>
public class CardManualAccessWindow : PopupWindow<CardManualAccessWindow>
{
    public void OpenTheWindow(RefCard _card)
    {
        BaseWindowWrapper<ItemAccessWindow>.instance.OpenWnd(new RewardStruct(_card, 0));
    }
}
