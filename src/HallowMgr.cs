using System.Collections.Generic;
using CrystalNetClient;

/// <summary>
/// Hallows (32/1-5): the level of each hallow node the player has raised and the hallow skills
/// they give in fights. The hallow windows register for the upgrade and reset replies too and
/// redraw from this state.
/// </summary>
public class HallowMgr : PluginSingleton<HallowMgr>
{
    private static readonly CampType[] Camps = { CampType.GOD, CampType.HUMAN, CampType.VAMPIRE, CampType.GRIFFIN };

    public List<int> skillIds = new List<int>();
    public List<int> skillLevels = new List<int>();
    private Dictionary<int, HallowNodeProgress> progressList = new Dictionary<int, HallowNodeProgress>();
    //重置请求的阵营，重置成功后清空该阵营的进度
    private CampType resetCamp = CampType.Null;

    public void Init()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.RegisterHandler(32, 1, S2001_HallowProgressList, true);
        handler.RegisterHandler(32, 3, S2003_HallowNodeUpgrade, true);
        handler.RegisterHandler(32, 5, S2005_HallowResetNode, true);
    }

    public void Clear()
    {
        ProtolHandler handler = PluginSingleton<ProtolHandler>.Instance;
        handler.UnregisterHandler(32, 1, S2001_HallowProgressList);
        handler.UnregisterHandler(32, 3, S2003_HallowNodeUpgrade);
        handler.UnregisterHandler(32, 5, S2005_HallowResetNode);
    }

    public void Send_C2001_HallowProgressList() { Session.session.Send(make_C2001_HallowProgressList.Make()); }
    public void Send_C2003_HallowNodeUpgrade(int _nodeId) { Session.session.Send(make_C2003_HallowNodeUpgrade.Make(_nodeId)); }

    public void Send_C2005_HallowResetNode(CampType _camp)
    {
        resetCamp = _camp;
        Session.session.Send(make_C2005_HallowResetNode.Make((int)_camp));
    }

    /// <summary>
    /// The node's progress, or null while the node is at level 0.
    /// </summary>
    public HallowNodeProgress GetNodeProgress(int _nodeId)
    {
        HallowNodeProgress progress;
        progressList.TryGetValue(_nodeId, out progress);
        return progress;
    }

    public HallowNodeProgress GetNodeProgress(RefHallowNode _refNode)
    {
        return _refNode == null ? null : GetNodeProgress(_refNode.ID);
    }

    public List<RefHallowNode> GetHallowNodes(CampType _camp)
    {
        return RefHallowNode.GetCampNodes(_camp);
    }

    public List<HallowNodeProgress> GetCampHallowProgress(CampType _camp)
    {
        List<HallowNodeProgress> list = new List<HallowNodeProgress>();
        foreach (HallowNodeProgress progress in progressList.Values)
        {
            if (progress.refNode.Camp == _camp)
                list.Add(progress);
        }
        return list;
    }

    /// <summary>
    /// Whether one of the nodes is open (its previous node has the level it needs), below its top
    /// level, and the player has every item its next level costs.
    /// </summary>
    public bool IsHallowCanUpgrade(List<RefHallowNode> _nodes)
    {
        foreach (RefHallowNode node in _nodes)
        {
            RefHallowNode proNode = RefHallowNode.GetProNodeRef(node);
            HallowNodeProgress proProgress = GetNodeProgress(proNode);
            if (proNode != null && (proProgress == null ? 0 : proProgress.level) < proNode.LevelCondition)
                continue;
            HallowNodeProgress progress = GetNodeProgress(node);
            int level = progress == null ? 0 : progress.level;
            if (level >= node.LevelMax)
                continue;
            RefHallowNodeUp nodeUp = RefHallowNodeUp.GetRef(node.CostID, level + 1);
            if (nodeUp != null && nodeUp.GetItemList().TrueForAll(item => ItemMgr.CheckItemCount(item.ItemType, item.count, item.ItemID, false)))
                return true;
        }
        return false;
    }

    public bool IsCampHallowCanUpgrade()
    {
        foreach (CampType camp in Camps)
        {
            if (IsHallowCanUpgrade(GetHallowNodes(camp)))
                return true;
        }
        return false;
    }

    private void S2001_HallowProgressList(NetworkPacket _msg)
    {
        c2g.S_HallowProgressList.data data = _msg.GetPacketData<c2g.S_HallowProgressList.data>();
        progressList.Clear();
        foreach (core.HallowNode.data node in data.nodes)
        {
            SetLevel(node.nodeId, node.level);
        }
        skillIds = data.skillIds;
        skillLevels = data.skillLevels;
    }

    /// <summary>
    /// Each node id in the reply went up one level (a fast activation raises the locked nodes
    /// before it too).
    /// </summary>
    private void S2003_HallowNodeUpgrade(NetworkPacket _msg)
    {
        c2g.S_HallowNodeUpgrade.data data = _msg.GetPacketData<c2g.S_HallowNodeUpgrade.data>();
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;
        foreach (int nodeId in data.nodeIds)
        {
            HallowNodeProgress progress = GetNodeProgress(nodeId);
            SetLevel(nodeId, progress == null ? 1 : progress.level + 1);
        }
    }

    private void S2005_HallowResetNode(NetworkPacket _msg)
    {
        c2g.S_HallowResetNode.data data = _msg.GetPacketData<c2g.S_HallowResetNode.data>();
        if (data.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;
        foreach (HallowNodeProgress progress in GetCampHallowProgress(resetCamp))
        {
            progressList.Remove(progress.refNode.ID);
        }
    }

    private void SetLevel(int _nodeId, int _level)
    {
        RefHallowNode refNode = RefHallowNode.GetRef(_nodeId);
        if (refNode != null && _level > 0)
            progressList[_nodeId] = new HallowNodeProgress(refNode, _level);
    }
}
