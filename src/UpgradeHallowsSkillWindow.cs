/*
 * Shows a scrollable list of hallow nodes with each node's level and skill text. A caller passes
 * the nodes to OpenWindow, which stores that list and opens the window. OnOpen then hands the list
 * to the wrapped list viewer, which orders it with SortHallowNode. Each row fills itself in
 * SetGroupValue using the node's progress from HallowMgr.
 */
using System;
using System.Collections.Generic;using System.Reflection;
using UnityEngine;

public class UpgradeHallowsSkillWindow : BaseWindowWrapper<UpgradeHallowsSkillWindow>
{
    WrapGroupListViewer<SkillUIGroup, RefHallowNode> groupListViewer = new WrapGroupListViewer<SkillUIGroup, RefHallowNode>();
    List<RefHallowNode>                              nodeList        = new List<RefHallowNode>();

    public class SkillUIGroup : UIGroup, IDataViewer<RefHallowNode>
    {
        public RefHallowNode Data { get; set; }

        public UILabelEx LblAffixation;
        public UILabelEx lblLevel;
        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            LblAffixation = _parent.GetChildControl<UILabelEx>("Lbl_Affixation");
            lblLevel      = _parent.GetChildControl<UILabelEx>("Lbl_Level");
        }

        /// <summary>
        /// A node with no progress entry counts as level 0. The level label gets one prefix string
        /// when the level is above 0 and a different one at 0. The closing "[-]" ends the colour
        /// set by that prefix.
        /// </summary>
        public void SetGroupValue(RefHallowNode _refNode)
        {
            var progress = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(_refNode.ID);

            RefHallowNode preNode     = RefHallowNode.GetProNodeRef(_refNode);
            var           preProgress = preNode == null ? null : PluginSingleton<HallowMgr>.Instance.GetNodeProgress(preNode.ID);

            var  level  = progress == null ? 0 : progress.level;
            string allLevelStr = level > 0
                ? RefGeneral.GetStringValue("HallowSkillUpMax")
                : RefGeneral.GetStringValue("HallowSkillUnReachMax");
            lblLevel.text = string.Format("{0}{1}/{2}[-]", allLevelStr, level, _refNode.LevelMax);

            string skillStr = level > 0
                ? RefGeneral.GetStringValue("HallowSkillActivated")
                : RefGeneral.GetStringValue("HallowSkillUnActivated");
            // A node at level 0 still shows its level-1 description, so a locked node previews its
            // first effect instead of asking for level 0.
            LblAffixation.text = string.Format("{0}{1}[-]", skillStr, _refNode.GetSkillDesc(level == 0 ? 1 : level));
        }
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        nodeList.Clear();
        UIButton btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        EventDelegate.Set(btnClose.onClick, OnReturn);

        // Row controls come from the "Panel" child, and its panel is added to subUIPanels so the
        // base window manages it with the main window.
        groupListViewer.Init(uiPrefab.GetChildControl<UIPanel>("UISv_Affixation/Panel"));
        groupListViewer.Sort = SortHallowNode;
        subUIPanels.Add(groupListViewer.itemPanel);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        groupListViewer.RefreshListView(nodeList);
    }

    /// <summary>
    /// Unlocked nodes, meaning nodes with a progress entry, come first, and ties fall back to
    /// ascending ID. For example, if x is unlocked and y is not, false.CompareTo(true) gives -1, so
    /// x sorts before y. If both are unlocked, IDs 12 and 5 give 1, so 5 comes first.
    /// </summary>
    public int SortHallowNode(RefHallowNode x, RefHallowNode y)
    {
        var x_unlock = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(x.ID) != null;
        var y_unlock = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(y.ID) != null;
        

        int ret      = y_unlock.CompareTo(x_unlock);
        if (ret == 0)
            ret = x.ID.CompareTo(y.ID);
        return ret;
    }

    public void OpenWindow(List<RefHallowNode> _nodeList)
    {
        // The caller's list is stored by reference and is not copied.
        nodeList = _nodeList;
        Open();
    }
}
