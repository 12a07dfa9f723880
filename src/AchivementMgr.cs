using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The achievements (2/73): GetReachCnt counts the reached achievements of a kind whose prize
/// waits. The list reply is told with WinMsg TASK_UPDATA. The point prize lists are asked for at
/// entry for the achievement window.
/// </summary>
public class AchivementMgr : Singleton<AchivementMgr>
{
    private readonly List<core.TaskInfo.data> achieves = new List<core.TaskInfo.data>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 73, S0249_LoadAchieveList, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 73, S0249_LoadAchieveList);
        achieves.Clear();
    }

    public void Send_C0249_LoadAchieveList()
    {
        Session.session.Send(make_C0249_LoadAchieveList.Make());
    }

    public void Send_C024b_LoadAchievePrizeList()
    {
        Session.session.Send(make_C024b_LoadAchievePrizeList.Make());
    }

    public void Send_C024e_LoadAchievePrizeLogList()
    {
        Session.session.Send(make_C024e_LoadAchievePrizeLogList.Make());
    }

    public int GetReachCnt(TaskType _type)
    {
        return achieves.FindAll(task => task.type == (int)_type && task.reached && !task.fetched).Count;
    }

    private void S0249_LoadAchieveList(NetworkPacket _msg)
    {
        S_LoadAchieveList.data data = _msg.GetPacketData<S_LoadAchieveList.data>();
        achieves.Clear();
        achieves.AddRange(data.achieves);
        WinMsg.SendMsg(WinMsgType.TASK_UPDATA);
    }
}
