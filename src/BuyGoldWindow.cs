/// <summary>
/// Buying gold.
/// </summary>
public class BuyGoldWindow : PopupWindow<BuyGoldWindow>
{
}
