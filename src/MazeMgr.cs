using CrystalNetClient;

/// <summary>
/// The maze (search level): the player's maze state from 25/5, read by the challenge hub for the
/// energy count.
/// </summary>
public class MazeMgr : PluginSingleton<MazeMgr>
{
    public c2g.S_SearchLevel_PlayerInfo.data mazeInfo = new c2g.S_SearchLevel_PlayerInfo.data();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(25, 5, S1905_SearchLevel_PlayerInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(25, 5, S1905_SearchLevel_PlayerInfo);
    }

    /// <summary>
    /// Forgets the state of the last account, on logout.
    /// </summary>
    public void ClearCached()
    {
        mazeInfo = new c2g.S_SearchLevel_PlayerInfo.data();
    }

    public void Send_C1905_SearchLevel_PlayerInfo()
    {
        Session.session.Send(make_C1905_SearchLevel_PlayerInfo.Make());
    }

    private void S1905_SearchLevel_PlayerInfo(NetworkPacket _msg)
    {
        mazeInfo = _msg.GetPacketData<c2g.S_SearchLevel_PlayerInfo.data>();
        WinMsg.SendMsg(WinMsgType.CHALLENGE_UPDATE);
    }
}
