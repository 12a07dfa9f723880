using System.Collections.Generic;
using UnityEngine;
using CrystalNetClient;

/// <summary>
/// The three-match (puzzle) activity: whether it is open (23/96), and the board's cells by column
/// while the puzzle window plays, which the falling boxes test for collisions.
/// </summary>
public class ThreeMatchGemMgr : PluginSingleton<ThreeMatchGemMgr>
{
    public bool isOpen = false;
    public List<List<GameObject>> cellArrary = new List<List<GameObject>>();

    public void Init()
    {
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(23, 96, S1760_Puzzle_ReqInfo, true);
    }

    public void Clear()
    {
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(23, 96, S1760_Puzzle_ReqInfo);
        isOpen = false;
        cellArrary.Clear();
    }

    public void Send_C1760_Puzzle_ReqInfo()
    {
        Session.session.Send(make_C1760_Puzzle_ReqInfo.Make());
    }

    private void S1760_Puzzle_ReqInfo(NetworkPacket _msg)
    {
        c2g.S_Puzzle_ReqInfo.data data = _msg.GetPacketData<c2g.S_Puzzle_ReqInfo.data>();
        isOpen = data.isOpen;
    }
}
