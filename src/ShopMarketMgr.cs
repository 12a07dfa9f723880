using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The shops' state for the main window's red dot (13/16): the shops with something new and
/// whether a new gift pack is on sale. The reply is told with WinMsg SHOP_MARKET_UPDATE.
/// </summary>
public class ShopMarketMgr : PluginSingleton<ShopMarketMgr>
{
    public bool viewNewGift;
    private readonly List<int> redTagShops = new List<int>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(13, 16, S0d10_QueryShopMarket, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(13, 16, S0d10_QueryShopMarket);
        viewNewGift = false;
        redTagShops.Clear();
    }

    public void QueryShopMarket()
    {
        Session.session.Send(make_C0d10_QueryShopMarket.Make());
    }

    /// <summary>
    /// How many shops have something new.
    /// </summary>
    public int GetRedTagCount()
    {
        return redTagShops.Count;
    }

    private void S0d10_QueryShopMarket(NetworkPacket _msg)
    {
        S_QueryShopMarket.data data = _msg.GetPacketData<S_QueryShopMarket.data>();
        redTagShops.Clear();
        redTagShops.AddRange(data.redTagShops);
        viewNewGift = data.newGift;
        WinMsg.SendMsg(WinMsgType.SHOP_MARKET_UPDATE);
    }
}
