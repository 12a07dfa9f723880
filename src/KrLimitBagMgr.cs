using CrystalNetClient;
using c2g;

/// <summary>
/// The limited gift pack offer of the Korean build: the server's notice (13/32) that one is on
/// sale sets isShowWnd, and the main window then shows it once. The pack is a purchase: the store
/// answers it unpaid.
/// </summary>
public class KrLimitBagMgr : Singleton<KrLimitBagMgr>
{
    public bool isShowWnd;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(13, 32, S0d20_LimitBagNotice, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(13, 32, S0d20_LimitBagNotice);
        isShowWnd = false;
    }

    public void ShowWnd()
    {
        BaseWindowWrapper<KrLimitBagWindow>.Open();
    }

    private void S0d20_LimitBagNotice(NetworkPacket _msg)
    {
        S_LimitBagNotice.data data = _msg.GetPacketData<S_LimitBagNotice.data>();
        isShowWnd = data.onSale;
    }
}
