/// <summary>
/// The crystal shop (recharge), opened beside the resource bar; the store stand-in answers every purchase unpaid.
/// </summary>
public class ShopBuyCrystalWindow : ScreenWindow<ShopBuyCrystalWindow>
{
    public ShopBuyCrystalWindow() : base(ToggleWindow.VipBuy)
    {
    }
}
