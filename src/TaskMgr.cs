using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The daily tasks (2/70): how many are done and wait for their prize (the main window's red dot,
/// told with WinMsg TASK_UPDATA).
/// </summary>
public class TaskMgr : Singleton<TaskMgr>
{
    private readonly List<core.TaskInfo.data> tasks = new List<core.TaskInfo.data>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 70, S0246_LoadTaskList, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 70, S0246_LoadTaskList);
        tasks.Clear();
    }

    public void Send_C0246_LoadTaskList()
    {
        Session.session.Send(make_C0246_LoadTaskList.Make());
    }

    /// <summary>
    /// Tells the server the account was bound to a platform (a task rewards it).
    /// </summary>
    public void Send_C1323_NotifyAccountBinding()
    {
        Session.session.Send(make_C1323_NotifyAccountBinding.Make());
    }

    /// <summary>
    /// How many tasks are done and their prize not taken.
    /// </summary>
    public int GetReachCnt()
    {
        return tasks.FindAll(task => task.reached && !task.fetched).Count;
    }

    private void S0246_LoadTaskList(NetworkPacket _msg)
    {
        S_LoadTaskList.data data = _msg.GetPacketData<S_LoadTaskList.data>();
        tasks.Clear();
        tasks.AddRange(data.tasks);
        WinMsg.SendMsg(WinMsgType.TASK_UPDATA);
    }
}
