using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// The polar adventure (rich risk, 23/x): the map's nodes (23/66), the player's place on it and
/// the reward boxes (23/67). The node the player stands on holds the opponent of the next fight.
/// </summary>
public class RichRiskMgr : PluginSingleton<RichRiskMgr>
{
    public List<core.RichRiskNode.data> mapNodes = new List<core.RichRiskNode.data>();
    public c2g.S_RichRiskPlayerInfo.data playerInfo = new c2g.S_RichRiskPlayerInfo.data();
    //地图返回后执行一次
    public List<EventDelegate> GetMapCall = new List<EventDelegate>();

    /// <summary>
    /// The node at the player's position; an empty node while the map is not loaded.
    /// </summary>
    public core.RichRiskNode.data currentNode
    {
        get
        {
            core.RichRiskNode.data node = mapNodes.Find(n => n.id == playerInfo.curNodeId);
            return node ?? new core.RichRiskNode.data();
        }
    }

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(23, 66, S1742_GetRichRiskMap, true);
        handler.RegisterHandler(23, 67, S1743_GetMoveInfo, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(23, 66, S1742_GetRichRiskMap);
        handler.UnregisterHandler(23, 67, S1743_GetMoveInfo);
        GetMapCall.Clear();
    }

    public void Send_GetRichRiskMap() { Session.session.Send(make_C1742_GetRichRiskMap.Make()); }
    public void Send_GetMoveInfo() { Session.session.Send(make_C1743_GetMoveInfo.Make()); }

    /// <summary>
    /// Reward boxes reached and not yet fetched (state 1).
    /// </summary>
    public int CanFetchRewardCount()
    {
        return playerInfo.boxStates.FindAll(s => s == 1).Count;
    }

    private void S1742_GetRichRiskMap(NetworkPacket _msg)
    {
        c2g.S_GetRichRiskMap.data data = _msg.GetPacketData<c2g.S_GetRichRiskMap.data>();
        if (data.rslt != core.ProtoEnum.RichRiskResult.GIF_SUCCESS)
        {
            GameMessage.ShowMessage(data.rslt.ToString());
            GetMapCall.Clear();
            return;
        }
        mapNodes = data.nodes;
        EventDelegate.Execute(GetMapCall);
    }

    private void S1743_GetMoveInfo(NetworkPacket _msg)
    {
        c2g.S_RichRiskPlayerInfo.data data = _msg.GetPacketData<c2g.S_RichRiskPlayerInfo.data>();
        if (data.rslt == core.ProtoEnum.RichRiskResult.GIF_SUCCESS)
        {
            playerInfo = data;
            WinMsg.SendMsg(WinMsgType.CHALLENGE_UPDATE);
        }
    }
}
