/// <summary>
/// The Korean build's limited gift pack offer, shown once when the server says one is on sale
/// (KrLimitBagMgr). Buying it is a purchase, which the store answers unpaid.
/// </summary>
public class KrLimitBagWindow : PopupWindow<KrLimitBagWindow>
{
}
