using CrystalNetClient;

/// <summary>
/// The treasure-king (guess) activity: its panel reply (12/200) names the activity, which the
/// activity window shows as the tab title.
/// </summary>
public class TreasureKingMgr : PluginSingleton<TreasureKingMgr>
{
    public string titleName = string.Empty;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(12, 200, S0cc8_TreasureKingPanel, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(12, 200, S0cc8_TreasureKingPanel);
        titleName = string.Empty;
    }

    private void S0cc8_TreasureKingPanel(NetworkPacket _msg)
    {
        c2g.S_TreasureKingPanel.data data = _msg.GetPacketData<c2g.S_TreasureKingPanel.data>();
        titleName = data.title;
    }
}
