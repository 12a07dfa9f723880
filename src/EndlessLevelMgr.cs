/*
 * Keeps the latest endless-tower progress. Init registers the 5/64 reply handler, and Clear
 * removes it and resets progress to empty. Send_QueryEndlessInfo asks the server for progress, and
 * each reply replaces progressInfo whole.
 */
using System.Collections.Generic;
using CrystalNetClient;
using c2g;

/// <summary>
/// The endless tower (5/64): the player's progress reply and the star buffs won on the way.
/// </summary>
public class EndlessLevelMgr : PluginSingleton<EndlessLevelMgr>
{
    public class ProgressInfo
    {
        public S_QueryEndlessInfo.data data = new S_QueryEndlessInfo.data();
        public List<int> buffIds = new List<int>();
    }

    public ProgressInfo progressInfo = new ProgressInfo();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(5, 64, S0540_QueryEndlessInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(5, 64, S0540_QueryEndlessInfo);
        progressInfo = new ProgressInfo();
    }

    public void Send_QueryEndlessInfo()
    {
        Session.session.Send(make_C0540_QueryEndlessInfo.Make());
    }

    /// <summary>
    /// A fresh ProgressInfo is filled first and only then assigned, so readers never see one
    /// reply's data beside another reply's buff ids. buffIds is a new list that holds the reply's
    /// entries.
    /// </summary>
    private void S0540_QueryEndlessInfo(NetworkPacket _msg)
    {
        ProgressInfo info = new ProgressInfo();
        info.data = _msg.GetPacketData<S_QueryEndlessInfo.data>();
        info.buffIds.AddRange(info.data.buffIds);
        progressInfo = info;
    }
}
