using UnityEngine;

/// <summary>
/// The crystal shop (recharge), opened beside the resource bar; the store stand-in answers every purchase unpaid.
/// Its VIP button opens the VIP privileges (VipWindow), whose recharge button comes back here.
/// </summary>
public class ShopBuyCrystalWindow : ScreenWindow<ShopBuyCrystalWindow>
{
    public ShopBuyCrystalWindow() : base(ToggleWindow.VipBuy)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Add(uiPrefab.GetChildControl<UIButton>("Btn_Vip").onClick, VipWindow.Open);
    }
}
