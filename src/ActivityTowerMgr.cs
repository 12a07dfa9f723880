using CrystalNetClient;

/// <summary>
/// The magic tower activity (12/208): the activity's title and time, and the run's progress: the
/// cards' saved HP and rage and the star buffs chosen so far, which carry into the next floor.
/// </summary>
public class ActivityTowerMgr : Singleton<ActivityTowerMgr>
{
    public core.ActivityTowerInfo.data towerInfo = new core.ActivityTowerInfo.data();
    public core.ActivityTowerProgress.data progressInfo = new core.ActivityTowerProgress.data();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(12, 208, S0cd0_QueryTowerInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(12, 208, S0cd0_QueryTowerInfo);
    }

    public void Send_QueryTowerInfo()
    {
        Session.session.Send(make_C0cd0_QueryTowerInfo.Make());
    }

    private void S0cd0_QueryTowerInfo(NetworkPacket _msg)
    {
        c2g.S_QueryTowerInfo.data data = _msg.GetPacketData<c2g.S_QueryTowerInfo.data>();
        towerInfo = data.info;
        progressInfo = data.progress;
        WinMsg.SendMsg(WinMsgType.ACTIVITY_DATA_UPDATE);
    }
}
