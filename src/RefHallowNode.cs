using System;
using System.Collections.Generic;

/// <summary>
/// A node of a hallow camp's tree: its camp and branch (1-4), the node before
/// it (PreNodeID, 0 for a root) and the level that node must reach (its LevelCondition) before
/// this one opens, its top level, its level costs (RefHallowNodeUp rows of CostID), icons and the
/// text of its skill at each level ({0} is SkillValues[level − 1]). Nodes sort by ID.
/// </summary>
public class RefHallowNode : RefData<RefHallowNode>, IComparable<RefHallowNode>
{
    public CampType Camp;
    public int Branch;
    public int PreNodeID;
    public int LevelCondition;
    public int LevelMax;
    public int CostID;
    public string Icon;
    public string Frame;
    public string SkillDesc;
    public List<float> SkillValues = new List<float>();
    public string ProNodeDesc;

    public static RefHallowNode GetRef(int id)
    {
        return Find(id);
    }

    /// <summary>
    /// The node before node in its branch, or null for a root.
    /// </summary>
    public static RefHallowNode GetProNodeRef(RefHallowNode node)
    {
        return node == null || node.PreNodeID == 0 ? null : Find(node.PreNodeID);
    }

    public static RefHallowNode GetProNodeRef(int nodeId)
    {
        return GetProNodeRef(Find(nodeId));
    }

    /// <summary>
    /// The nodes of a camp, in table order.
    /// </summary>
    public static List<RefHallowNode> GetCampNodes(CampType camp)
    {
        return Rows.FindAll(row => row.Camp == camp);
    }

    public string GetSkillDesc(int level)
    {
        if (SkillValues.Count == 0)
        {
            return GameMessage.GetLang(SkillDesc);
        }
        return GameMessage.GetLang(SkillDesc, SkillValues[UnityEngine.Mathf.Clamp(level - 1, 0, SkillValues.Count - 1)]);
    }

    public int CompareTo(RefHallowNode other)
    {
        return other == null ? 1 : ID.CompareTo(other.ID);
    }
}
