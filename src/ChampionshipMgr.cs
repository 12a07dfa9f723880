using CrystalNetClient;

/// <summary>
/// The championship (碎片争霸赛, 21/x): when it shows, begins and ends, the player's standing in it
/// and the room he entered. The main screen listens for CHAMPIONSHIP_UPDATE_ENTRY and
/// CHAMPIONSHIP_UPDATE_REWARD to redraw its entry.
/// </summary>
public class ChampionshipMgr : Singleton<ChampionshipMgr>
{
    public Championship.ActivityInfo activtyInfo = new Championship.ActivityInfo();
    public Championship.PlayerChampionInfo playerInfo = new Championship.PlayerChampionInfo();
    public Championship.RoomInfo roomInfo = new Championship.RoomInfo();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(21, 36, S1524_JinBiaoSaiAutoFightDetail, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(21, 36, S1524_JinBiaoSaiAutoFightDetail);
    }

    public void Send_C1524_JinBiaoSaiAutoFightDetail() { Session.session.Send(make_C1524_JinBiaoSaiAutoFightDetail.Make()); }

    public bool IsExistReward()
    {
        return playerInfo.rewardStatus;
    }

    public bool IsStillFighting()
    {
        return IsAlreadyEnterRoom() && playerInfo.isFighting;
    }

    public bool IsChampionshipEnd()
    {
        return activtyInfo.IsEnd();
    }

    public bool IsAlreadyEnterRoom()
    {
        return playerInfo.roomNo > 0;
    }

    /// <summary>
    /// The main screen shows the entry from the show time until the end.
    /// </summary>
    public bool IsTimeToShow()
    {
        return PluginSingleton<VersionMgr>.Instance.Now >= activtyInfo.showTime && !activtyInfo.IsEnd();
    }

    /// <summary>
    /// Whole seconds until the championship begins, 0 once it has begun.
    /// </summary>
    public int GetBeginRemain()
    {
        double seconds = activtyInfo.beginTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds;
        return seconds > 0 ? (int)seconds : 0;
    }

    /// <summary>
    /// The group the player fights in, or null outside a room.
    /// </summary>
    public Championship.GroupInfo GetCurrentGroupInfo()
    {
        return IsAlreadyEnterRoom() ? roomInfo.groups.Find(g => g.groupNo == playerInfo.groupNo) : null;
    }

    private void S1524_JinBiaoSaiAutoFightDetail(NetworkPacket _msg)
    {
        c2g.S_JinBiaoSaiAutoFightDetail.data data = _msg.GetPacketData<c2g.S_JinBiaoSaiAutoFightDetail.data>();
        activtyInfo.showTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.showRemain);
        activtyInfo.beginTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.beginRemain);
        activtyInfo.endTime = PluginSingleton<VersionMgr>.Instance.Now.AddSeconds(data.endRemain);
        playerInfo.SetData(data.player);
        roomInfo.SetData(data.room);
        WinMsg.SendMsg(WinMsgType.CHAMPIONSHIP_UPDATE_ENTRY);
        WinMsg.SendMsg(WinMsgType.CHAMPIONSHIP_UPDATE_REWARD);
    }
}
