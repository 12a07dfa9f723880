using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The boss levels: how many bosses are there to fight and how many boss prizes wait to be taken.
/// Each reply is told with WinMsg BOSS_LEVEL_UPDATE.
/// </summary>
public class BossLevelMgr : Singleton<BossLevelMgr>
{
    public int BossCount;
    // The bosses there are to fight (RefBossLevel ids).
    public List<int> bosses = new List<int>();
    public int PrizeCount;

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 32, S0520_RequireBossLevelList, true);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 33, S0521_RequireBossPrizeList, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 32, S0520_RequireBossLevelList);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 33, S0521_RequireBossPrizeList);
        BossCount = 0;
        PrizeCount = 0;
    }

    public void Send_RequireBossLevelList()
    {
        Session.session.Send(make_C0520_RequireBossLevelList.Make());
    }

    public void Send_RequireBossPrizeList()
    {
        Session.session.Send(make_C0521_RequireBossPrizeList.Make());
    }

    private void S0520_RequireBossLevelList(NetworkPacket _msg)
    {
        S_RequireBossLevelList.data data = _msg.GetPacketData<S_RequireBossLevelList.data>();
        BossCount = data.bosses.Count;
        bosses = data.bosses;
        WinMsg.SendMsg(WinMsgType.BOSS_LEVEL_UPDATE);
    }

    private void S0521_RequireBossPrizeList(NetworkPacket _msg)
    {
        S_RequireBossPrizeList.data data = _msg.GetPacketData<S_RequireBossPrizeList.data>();
        PrizeCount = data.prizes.Count;
        WinMsg.SendMsg(WinMsgType.BOSS_LEVEL_UPDATE);
    }
}
