using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The crystal shop (recharge): its goods (13/1) and whether the player has made the first
/// recharge. Buying happens in the shop window through the platform store; nothing here grants
/// crystal.
/// </summary>
public class ShopBuyCrystalMgr : Singleton<ShopBuyCrystalMgr>
{
    public bool isFirstBuyCrystal;
    public List<core.RechargeData.data> goodsList = new List<core.RechargeData.data>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(13, 1, S0d01_RequireStoreGoodsList, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(13, 1, S0d01_RequireStoreGoodsList);
        isFirstBuyCrystal = false;
        goodsList.Clear();
    }

    public void Send_RequireStoreGoodsList()
    {
        Session.session.Send(make_C0d01_RequireStoreGoodsList.Make());
    }

    public void OpenShopBuyCrystalWindow()
    {
        WindowManager.Instance.OpenAndRecordAllOpen<ShopBuyCrystalWindow>(BaseWindowWrapper<ShopBuyCrystalWindow>.instance,
            BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    private void S0d01_RequireStoreGoodsList(NetworkPacket _msg)
    {
        S_RequireStoreGoodsList.data data = _msg.GetPacketData<S_RequireStoreGoodsList.data>();
        isFirstBuyCrystal = data.isFirstBuy;
        goodsList = data.goods;
    }
}
