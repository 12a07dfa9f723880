using UnityEngine;

/// <summary>
/// The crystal shop (recharge), opened beside the resource bar: a row for each of the goods
/// (ShopBuyCrystalMgr, 13/1) with its title and price; buying one goes to the platform store.
/// Its VIP button opens the VIP privileges (VipWindow), whose recharge button comes back here.
/// </summary>
public class ShopBuyCrystalWindow : ScreenWindow<ShopBuyCrystalWindow>
{
    RowList rows;

    public ShopBuyCrystalWindow() : base(ToggleWindow.VipBuy)
    {
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        EventDelegate.Add(uiPrefab.GetChildControl<UIButton>("Btn_Vip").onClick, VipWindow.Open);
        rows = new RowList(uiPrefab, "UISv_Goods/UIGrid/Prefab_Goods");
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        rows.Clear();
        foreach (core.RechargeData.data goods in Singleton<ShopBuyCrystalMgr>.Instance.goodsList)
        {
            GameObject row = rows.AddRow();
            row.GetChildControl<UILabel>("Lbl_Name").text = GameMessage.GetLang(goods.title);
            row.GetChildControl<UILabel>("Btn_Buy/Lbl_Price").text = goods.price.ToString();
            core.RechargeData.data bought = goods;
            EventDelegate.Set(row.GetChildControl<UIButton>("Btn_Buy").onClick, () => Buy(bought));
        }
    }

    /// <summary>
    /// The store takes the payment; the server then grants the crystal. Unpaid, nothing follows.
    /// </summary>
    void Buy(core.RechargeData.data _goods)
    {
        ISdkAgent.iOS_SDK.AppStore.Purchase(_goods.ID.ToString());
    }
}
