/*
 * Shows one camp's hallow nodes in four branch areas, lets the player pick a node to see its level
 * text and upgrade cost, and sends upgrade and reset requests to the server. OpenWidnow stores the
 * camp before opening, because OnPreOpen and OnOpen both read it. On open, the window registers
 * its messages and the two protocol handlers, loads the camp's nodes and refreshes everything.
 * RefreshBranchNodeList splits the nodes by branch into BranchNodeProxy areas, which fill
 * NodeGroup slots and work out each slot's state. Clicking a slot broadcasts HALLOW_NODE_SELECT,
 * which sets ViewNode; RefreshNodeDetail then rebuilds itemList, the cost list that OnUpgrade
 * checks before sending a request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UpgradeHallowsNodeWindow : BaseWindowWrapper<UpgradeHallowsNodeWindow>
{

    #region public

    /// <summary>
    /// One node slot in a branch area. It keeps the node's table row, its computed state and its
    /// level. Clicking it sends the whole group as the HALLOW_NODE_SELECT payload, and
    /// OnHallowNodeSelect casts that payload back.
    /// </summary>
    public class NodeGroup : UIGroup
    {
        public BaseWindow window;
        public UILabelEx lblTip;                 // 快捷激活提示
        public UISprite sptProLine;              // 未满足前置节点的红线（比如7个节点，第六个节点满足了，第七个没满足）
        public UILabelEx lblProgress;            // 节点进度
        public UISprite sptIcon;                 // 节点icon
        public UISprite sptFrame;                // 节点框
        public UISprite lockMesk;                // 节点锁状态的遮罩，可以相同节点状态的切换

        public RefHallowNode refNode;
        /// <summary>
        /// Set only by SetGroupValue. OnUpgrade reads it to refuse MAX nodes, and BranchNodeProxy's
        /// fast-activate scan reads it to skip them.
        /// </summary>
        public HallowNodeState state;
        /// <summary>
        /// The node's level from its progress record, or 0 when it has no record; BranchNodeProxy
        /// adds these up for the branch total.
        /// </summary>
        public int nodeLevel;

        public void Init(BaseWindow _window, GameObject _parent)
        {
            window = _window;
            InitGroup(_parent);
        }

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
            lblTip = _parent.GetChildControl<UILabelEx>("Lbl_QuickActive");
            // Hidden by default; BranchNodeProxy.SetGroupValue shows it only on the one slot its
            // fast-activate scan picks.
            lblTip.gameObject.SetActive(false);
            sptProLine = _parent.GetChildControl<UISprite>("Spt_Line/Spt_LockLine");
            lblProgress = _parent.GetChildControl<UILabelEx>("Lbl_Progress");
            sptIcon = _parent.GetChildControl<UISprite>("Node_Normal/Spt_Icon");
            sptFrame = _parent.GetChildControl<UISprite>("Node_Normal/Spt_Border");
            lockMesk = _parent.GetChildControl<UISprite>("Node_Normal/Spt_LockIcon");
        }

        /// <summary>
        /// Reads the node's progress and its prerequisite's progress from HallowMgr, then sets the
        /// progress text, the state, the lock visuals and the click callback. It has to run again
        /// whenever progress changes, because state and nodeLevel are only cached here.
        /// </summary>
        public void SetGroupValue(RefHallowNode _refNode)
        {
            refNode = _refNode;

            RefIcon.SetSprite(sptIcon, _refNode.Icon);
            RefIcon.SetSprite(sptFrame, _refNode.Frame);
            RefIcon.SetSprite(lockMesk, _refNode.Frame);

            var nodeProgress = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(_refNode.ID);
            var proNode = RefHallowNode.GetProNodeRef(_refNode);
            // With no prerequisite node, both the prerequisite progress and preLevel end up as
            // null and 0, and the locked branch below can't be taken.
            var pro_nodeProgress = proNode == null ? null : PluginSingleton<HallowMgr>.Instance.GetNodeProgress(proNode.ID);
            var preLevel = pro_nodeProgress == null ? 0 : pro_nodeProgress.level;
            var isMax = nodeProgress != null && nodeProgress.IsReachMax();
            var progress = isMax ? RefGeneral.GetStringValue("HallowNodeUpMax", string.Empty) : RefGeneral.GetStringValue("HallowNodeUnReachMax", string.Empty);
            nodeLevel = nodeProgress == null ? 0 : nodeProgress.level;
            // For example, level 3 of LevelMax 5 gives the chosen prefix followed by "3[-]/5". The
            // prefix comes from HallowNodeUpMax only when the progress record reports max.
            lblProgress.text = string.Format("{0}{1}[-]/{2}", progress, nodeLevel, _refNode.LevelMax);

            // 节点状态描述
            if (proNode != null && preLevel < proNode.LevelCondition)          // 未解锁
            {
                state = HallowNodeState.LOCK;
                sptProLine.gameObject.SetActive(false);
                lockMesk.gameObject.SetActive(true);
            }
            else if (proNode == null || preLevel >= proNode.LevelCondition)
            {
                // Checked in order: level 0 gives CAN_ACTIVE, a level equal to LevelMax gives MAX,
                // and anything else gives UPGRADE. Unlike LOCK, these show the line sprite and
                // hide the lock mask.
                if (nodeLevel == 0)   // 激活
                {
                    state = HallowNodeState.CAN_ACTIVE;
                }
                else if (nodeLevel == refNode.LevelMax)  // 满级
                {
                    state = HallowNodeState.MAX;
                }
                else
                {
                    state = HallowNodeState.UPGRADE;
                }

                sptProLine.gameObject.SetActive(true);
                lockMesk.gameObject.SetActive(false);
            }

            SetOnClickCall(() =>
            {
                WinMsg.SendMsg(WinMsgType.HALLOW_NODE_SELECT, this);
            });
        }
    }

    #endregion

    #region private

    /// <summary>
    /// Fixed at four branch areas, Area1 to Area4. RefreshBranchNodeList relies on this, indexing
    /// branchProxyList 0 to 3 and mapping Branch values 1 to 4 onto them.
    /// </summary>
    private const int BRANCH_Max = 4;

    // 界面组件
    private UITexture uiTexBg;
    private UISprite sptSelect;
    private UIButtonEx btnView;
    private GameObject nodeDetail;
    private UILabelEx lblDesc;
    private UILabelEx lblProNodeDesc;
    private UILabelEx lblDescMax;           // 满级信息描述
    private UIButtonEx btnUpgrade;          // 升级按钮
    private UILabelEx lblUpgradeTxt;
    private UIButtonEx btnReset;            // 重置按钮
    /// <summary>
    /// Shows the reset item next to the reset button, with the amount the player owns.
    /// </summary>
    private SpendItemGroup resetItem;
    private UIGrid spendGrid;
    /// <summary>
    /// Three slots, Source1 to Source3, for the non-gold upgrade costs; gold always goes to
    /// goldGroup.
    /// </summary>
    private List<SpendItemGroup> spendGroupList = new List<SpendItemGroup>();
    private SpendItemGroup goldGroup = new SpendItemGroup();

    private CampType camp;
    private NodeGroup viewNode;                // 当前选中的节点

    private List<BranchNodeProxy> branchProxyList = new List<BranchNodeProxy>();
    private List<RefHallowNode> nodeList = new List<RefHallowNode>();
    /// <summary>
    /// The selected node's full cost, including what unmet prerequisites still need.
    /// RefreshNodeDetail rebuilds it and OnUpgrade checks it.
    /// </summary>
    private List<RewardStruct> itemList = new List<RewardStruct>();

    // 水晶币组件

    private UIGrid uiGrid;
    private UIGrid infoGrid;
    /// <summary>
    /// Five top bar slots, Group1 to Group5, filled by RefreshWindowTopItems.
    /// </summary>
    private List<ItemGroup> itemGroupList = new List<ItemGroup>();

    private GameObject effectPlace1;
    private GameObject effectPlace2;
    private GameObject effectPlace3;
    private HallowUpgradeMode upgradeMode;              // 升级模式，通用表配置

    /// <summary>
    /// Binds the prefab controls and builds the fixed slot groups: three cost slots, four branch
    /// areas and five coin slots. Each child path must exist in the prefab. The list clears first
    /// so that a second init doesn't append duplicate groups.
    /// </summary>
    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();

        upgradeMode = (HallowUpgradeMode)RefGeneral.GetIntValue("HallowUpgradeType", 0);
        spendGroupList.Clear();
        branchProxyList.Clear();
        nodeList.Clear();
        itemList.Clear();
        itemGroupList.Clear();

        // 大师分支介绍按钮
        var btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
        EventDelegate.Set(btnRule.onClick, () =>
        {
            BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.HALLOWS_UPGRADE);
        });

        // 节点父节点
        uiPrefab.GetChildControl<Transform>("Container_Node/Template").gameObject.SetActive(false);

        uiTexBg = uiPrefab.GetChildControl<UITexture>("Container_Bg/Tex_Bg");

        sptSelect = uiPrefab.GetChildControl<UISprite>("Container_Node/Spt_Select");
        // 满级节点描述
        lblDescMax = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_AffixationMax");
        // 节点详细信息父节点
        nodeDetail = uiPrefab.GetChildControl<Transform>("Container_Info/Normal").gameObject;
        btnView = uiPrefab.GetChildControl<UIButtonEx>("Container_Info/Btn_Infomation");
        infoGrid = uiPrefab.GetChildControl<UIGrid>("Container_Info/Normal/Grid");
        lblDesc = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Normal/Grid/Lbl_Affixation1");
        lblProNodeDesc = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Normal/Grid/Lbl_Affixation2");
        btnUpgrade = uiPrefab.GetChildControl<UIButtonEx>("Container_Info/Normal/Btn_Upgrade");
        lblUpgradeTxt = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Normal/Btn_Upgrade/Lbl_Content");
        btnReset = uiPrefab.GetChildControl<UIButtonEx>("Container_Node/Btn_Resetting");

        EventDelegate.Set(btnView.onClick, OnViewSkill);
        EventDelegate.Set(btnUpgrade.onClick, OnUpgrade);
        EventDelegate.Set(btnReset.onClick, OnReset);
        spendGrid = uiPrefab.GetChildControl<UIGrid>("Container_Info/Normal/Grid_Source");
        string sName = string.Empty;
        for (int i = 0; i < 3; i++)
        {
            sName = string.Format("Container_Info/Normal/Grid_Source/Source{0}", i + 1);
            var group = new SpendItemGroup();
            group.InitGroup(uiPrefab.GetChildControl<Transform>(sName).gameObject);
            spendGroupList.Add(group);
        }

        goldGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Info/Normal/Currency").gameObject);

        for (int i = 0; i < BRANCH_Max; i++)
        {
            sName = string.Format("Container_Node/Area{0}", i + 1);
            var group = new BranchNodeProxy();
            // Branch numbers are 1-based so they match RefHallowNode.Branch, which GetNodeGroup
            // compares against.
            group.Init(i + 1, this, uiPrefab.GetChildControl<Transform>(sName).gameObject);
            branchProxyList.Add(group);
        }
        resetItem = new SpendItemGroup();
        resetItem.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Node/Btn_Resetting/Source").gameObject);

        uiGrid = uiPrefab.GetChildControl<UIGrid>("Container_Coins");
        for (int i = 0; i < 5; i++)
        {
            sName = string.Format("Container_Coins/Group{0}", i + 1);
            var group = new ItemGroup();
            group.InitGroup(uiPrefab.GetChildControl<Transform>(sName).gameObject);
            itemGroupList.Add(group);
        }

        // 特效挂载点
        effectPlace1 = uiPrefab.GetChildControl<Transform>("EffectPlace_1").gameObject;
        effectPlace2 = uiPrefab.GetChildControl<Transform>("EffectPlace_2").gameObject;
        effectPlace3 = uiPrefab.GetChildControl<Transform>("EffectPlace_3").gameObject;
    }

    /// <summary>
    /// Each registration here has a matching removal in OnPreClose. Protocol 32/3 is the upgrade
    /// reply and 32/5 is the reset reply.
    /// </summary>
    protected override void OnPreOpen()
    {
        base.OnPreOpen();

        // Sends the camp as its int value.
        WinMsg.SendMsg(WinMsgType.OPEN_HALLOWNODE_WINDOW, (int)camp);
        BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.UpgradeHallowsNode);
        EventDelegate.Add(Launch.OnClickReturn, OnReturn);
        WinMsg.RegisterMsg(WinMsgType.HALLOW_NODE_SELECT, OnHallowNodeSelect);
        WinMsg.RegisterMsg(WinMsgType.ITEM_UPDATE, OnUpdateItem);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(
            32, 3, new ProtolHandler.NetMessageHandler(S2003_HallowNodeUpgrade), false);
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler(
            32, 5, new ProtolHandler.NetMessageHandler(S2005_HallowResetNode), false);
    }

    /// <summary>
    /// The background material name comes from the general table key "HallowBgTex_" plus the camp's
    /// enum name; the texture changes only if the material loads. nodeList must be loaded before
    /// RefreshWindow, because RefreshBranchNodeList reads it.
    /// </summary>
    protected override void OnOpen()
    {
        base.OnOpen();

        string texName = RefGeneral.GetStringValue(string.Format("HallowBgTex_{0}", camp.ToString()), string.Empty);
        var bgMat = PluginSingleton<LocalAssetMgr>.Instance.Load_UIAsset<Material>(texName + ".mat");
        if (null != bgMat)
        {
            uiTexBg.mainTexture = bgMat.mainTexture;
        }

        nodeList = PluginSingleton<HallowMgr>.Instance.GetHallowNodes(camp);
        RefreshWindowTopItems();
        RefreshWindow();
        WinMsg.SendMsg(WinMsgType.PLAYER_CLICK_UNLOCK_BUTTON, UnlockType.unlockHallows.ToString());
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
        WinMsg.UnregisterMsg(WinMsgType.HALLOW_NODE_SELECT, OnHallowNodeSelect);
        WinMsg.UnregisterMsg(WinMsgType.ITEM_UPDATE, OnUpdateItem);
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(
            32, 3, new ProtolHandler.NetMessageHandler(S2003_HallowNodeUpgrade));
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(
            32, 5, new ProtolHandler.NetMessageHandler(S2005_HallowResetNode));
    }

    /// <summary>
    /// Clearing viewNode makes the ViewNode setter see a change on the next open, even if the same
    /// slot is auto-selected again, so the detail panel refreshes.
    /// </summary>
    protected override void OnClose()
    {
        base.OnClose();
        viewNode = null;
        autoSelectNodes.Clear();
    }

    #endregion

    #region Logic

    /// <summary>
    /// The setter acts only when the group changes: it moves the highlight and rebuilds the detail.
    /// Assigning the same group does nothing, which is why the item-update and reset paths call
    /// RefreshNodeDetail themselves.
    /// </summary>
    public NodeGroup ViewNode
    {
        get { return viewNode; }
        set
        {
            if (viewNode != value)
            {
                viewNode = value;
                ShowSelectEffect(viewNode);
                RefreshNodeDetail(viewNode);
            }
        }
    }

    /// <summary>
    /// The camp must be set here before the open call, because OnPreOpen and OnOpen use it. The
    /// resource bar window opens together with this one.
    /// </summary>
    public void OpenWidnow(CampType _camp)
    {
        camp = _camp;
        WindowManager.Instance.OpenAndRecordAllOpen<UpgradeHallowsNodeWindow>(BaseWindowWrapper<UpgradeHallowsNodeWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance);
    }

    /// <summary>
    /// Order matters. RefreshBranchNodeList fills the NodeGroups and autoSelectNodes, and
    /// AutoSelectViewNode reads both of them.
    /// </summary>
    private void RefreshWindow()
    {
        RefreshBranchNodeList();
        ViewNode = AutoSelectViewNode();
        RefreshResetItem();
    }

    // 自动选取节点，如果有进度的节点，取最小进度值的
    // 如果都没有，取各大师分支的第一个，如果该节点物品可以激活，ok，否则后面没有数据了
    private List<RefHallowNode> autoSelectNodes = new List<RefHallowNode>();
    /// <summary>
    /// If the camp has no progress at all, it tries the first node of each branch in order 1 to 4
    /// and takes the first one whose level-1 cost is fully owned; if none qualifies, it falls back
    /// to nodeList[0]. Otherwise it sorts the progress records with HallowNodeProgress.Sort and
    /// takes the first. The result is mapped to its displayed slot, so it can be null if that node
    /// isn't shown.
    /// </summary>
    NodeGroup AutoSelectViewNode()
    {
        RefHallowNode refNode = null;
        var progressList = PluginSingleton<HallowMgr>.Instance.GetCampHallowProgress(camp);
        int count = progressList.Count;
        if (count == 0)
        {
            for (int i = 0; i < autoSelectNodes.Count; i++)
            {
                var node = autoSelectNodes[i];
                var nodeUp = RefHallowNodeUp.GetRef(node.CostID, 1);
                if (nodeUp == null)
                    continue;

                var items = nodeUp.GetItemList();
                int hadItemCount = 0;
                // The loop stops at the first missing item, so hadItemCount equals items.Count
                // only when every item is owned. An empty cost list also counts as owned.
                for (int j = 0; j < items.Count; j++)
                {
                    var item = items[j];
                    if (ItemMgr.CheckItemCount(item.ItemType, item.count, item.ItemID))
                    {
                        hadItemCount++;
                    }
                    else break;
                }

                if (hadItemCount == items.Count)
                {
                    refNode = node;
                    break;
                }
            }

            refNode = refNode == null ? nodeList[0] : refNode;
        }
        else
        {
            progressList.Sort(HallowNodeProgress.Sort);
            refNode = progressList[0].refNode;
        }

        return GetNodeGroup(refNode);
    }

    void RefreshResetItem()
    {
        // The factor HallowResetUseItem gives the uniform item id. The group shows the amount of
        // that item the player currently owns.
        var uniformItem = RefUniformItem.GetRef(RefFactor.GetRefFactor("HallowResetUseItem").Value);
        if (uniformItem != null)
            resetItem.SetGroupValue(new RewardStruct(uniformItem, (int)ItemMgr.GetItemCount(uniformItem.ItemType, uniformItem.ItemID)));
    }

    /// <summary>
    /// Returns the displayed slot for a node. It looks only in the area whose branch number matches
    /// refNode.Branch and compares slots' refNode with ==. It returns null for a null input (after
    /// logging) or for a node with no slot, for example an eighth node in a branch.
    /// </summary>
    NodeGroup GetNodeGroup(RefHallowNode refNode)
    {
        NodeGroup group = null;

        if (null == refNode)
        {
            Debug.LogError("refNode == null");
            return group;
        }

        for(int i = 0; i < branchProxyList.Count; i++)
        {
            var branchNodeGroup = branchProxyList[i];
            if (branchNodeGroup.branch != refNode.Branch)
                continue;

            for (int j = 0; j < branchNodeGroup.nodeGroupList.Count; j++)
            {
                var nodeGroup = branchNodeGroup.nodeGroupList[j];
                if (nodeGroup.refNode == refNode)
                {
                    group = nodeGroup;
                    break;
                }
            }
        }
        
        return group;
    }

    /// <summary>
    /// Enables reset only when at least one node has a progress record and not every node is at
    /// max. For example, a single node with progress enables it; no progress or all nodes at max
    /// disables it. It also refills autoSelectNodes, rebuilds all four areas and toggles the
    /// all-max effect.
    /// </summary>
    void RefreshBranchNodeList()
    {
        // 面板重置按钮的状态要根据（有任意一个节点激活就可以）和 （所有的节点满级的情况下重置按钮不能点）
        bool hadActivate = false;
        bool allReachMax = true;
        var mahayanaNodeList = new List<RefHallowNode>();
        var theraveda1NodeList = new List<RefHallowNode>();
        var theraveda2NodeList = new List<RefHallowNode>();
        var hinayanaNodeList = new List<RefHallowNode>();
        autoSelectNodes.Clear();
        for (int i = 0; i < nodeList.Count; i++)
        {
            var refNode = nodeList[i];
            // Branch values outside 1 to 4 fall into no list and are not shown.
            switch (refNode.Branch)
            {
                case 1: mahayanaNodeList.Add(refNode); break;
                case 2: theraveda1NodeList.Add(refNode); break;
                case 3: theraveda2NodeList.Add(refNode); break;
                case 4: hinayanaNodeList.Add(refNode); break;
            }

            var progress = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(refNode.ID);
            if (!hadActivate && progress != null)
            {
                hadActivate = true;
            }

            // allReachMax stays true only if every node has a progress record at max. An empty
            // nodeList also leaves it true.
            if (allReachMax)
            {
                if(progress == null || !progress.IsReachMax())
                {
                    allReachMax = false;
                }
            }
        }

        btnReset.isEnabled = hadActivate && !allReachMax;

        // Each of the four branch lists must be non-empty here. These first entries are taken
        // before SetGroupValue sorts the lists in place, so they are the first node of each branch
        // in nodeList order.
        autoSelectNodes.Add(mahayanaNodeList[0]);
        autoSelectNodes.Add(theraveda1NodeList[0]);
        autoSelectNodes.Add(theraveda2NodeList[0]);
        autoSelectNodes.Add(hinayanaNodeList[0]);

        branchProxyList[0].SetGroupValue(camp, mahayanaNodeList);
        branchProxyList[1].SetGroupValue(camp, theraveda1NodeList);
        branchProxyList[2].SetGroupValue(camp, theraveda2NodeList);
        branchProxyList[3].SetGroupValue(camp, hinayanaNodeList);

        // 所有节点满级时播放解锁金色光效
        if (allReachMax)
        {
            UINormalEffect.BeginEffect(this, "UI_Hallows3", effectPlace3, 0, 0, true);
        }
        else
        {
            UINormalEffect.StopEffect(effectPlace3);
        }
    }

    /// <summary>
    /// At level 0 it shows the level-1 description greyed out; otherwise it shows the current
    /// level's description inside HallowNodeCurLevel. The second label shows the prerequisite text
    /// for an unactivated node that has one, or the next level for levels 1 to LevelMax-1. For
    /// example, with LevelMax 5, level 3 shows level 4's text and level 5 shows nothing. At max it
    /// hides the cost area; otherwise it rebuilds itemList.
    /// </summary>
    void RefreshNodeDetail(NodeGroup _nodeGroup)
    {
        if (_nodeGroup == null)
        {
            Debug.LogError("_nodeGroup == null ");
            return;
        }
        if (_nodeGroup.refNode == null)
        {
            Debug.LogError("_nodeGroup.refNode == null");
            return;
        }
        var currProgress = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(_nodeGroup.refNode.ID);
        int level = currProgress == null ? 0 : currProgress.level;

        // 当前等级加成，下一等级加成
        var level_desc = "";
        if (level == 0)
        {
            level_desc = _nodeGroup.refNode.GetSkillDesc(level + 1);
        }
        else
        {
            level_desc = GameMessage.GetLang("HallowNodeCurLevel", _nodeGroup.refNode.GetSkillDesc(level));
        }
        
        lblDesc.text = level_desc;
        lblDescMax.text = level_desc;
        lblDesc.color = level == 0 ? Color.grey : Color.white;

        // 前置解锁条件描述
        var proNodeDesc = string.Empty;    // 前置条件~~
        if (level == 0)
        {
            if (_nodeGroup.refNode.PreNodeID != 0)
            {
                proNodeDesc = GameMessage.GetLang(_nodeGroup.refNode.ProNodeDesc);
            }
        }
        else if (level > 0 && level <= _nodeGroup.refNode.LevelMax - 1)
        {
            proNodeDesc = GameMessage.GetLang("HallowNodeNextLevel", _nodeGroup.refNode.GetSkillDesc(level + 1));
        }

        lblProNodeDesc.gameObject.SetActive(proNodeDesc.Length > 0);
        lblProNodeDesc.text = proNodeDesc;

        // The grid lays out again because the second label may have just been hidden or shown.
        infoGrid.repositionNow = true;

        // 满级不显示下面内容
        if (currProgress != null && currProgress.IsReachMax())
        {
            nodeDetail.gameObject.SetActive(false);
            lblDescMax.gameObject.SetActive(true);
            return;
        }
        else
        {
            nodeDetail.gameObject.SetActive(true);
            lblDescMax.gameObject.SetActive(false);
        }

        // From here on the code reads viewNode, not the argument; every caller passes viewNode.
        // uplevel is the selected node's own level and picks the button text: fast activate at 0,
        // upgrade otherwise.
        var preNodeProgress = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(viewNode.refNode);
        var uplevel = preNodeProgress == null ? 0 : preNodeProgress.level;
        lblUpgradeTxt.text = uplevel == 0 ? GameMessage.GetLang("HallowNodeFastActivite") : GameMessage.GetLang("HallowNodeUpgrade");

        // 等级消耗表
        #region
        Dictionary<int, RewardStruct> rewardDic = new Dictionary<int, RewardStruct>();
        // Adds the selected node's cost for its current level into rewardDic; the prerequisite
        // costs below are accumulated into the same dictionary.
        RefHallowNodeUp.CalcuCostItems(viewNode.refNode.CostID, uplevel, rewardDic);   // 当前节点消耗

        RefHallowNode pro_refNode = viewNode.refNode;
        var pro_nodeRef = RefHallowNode.GetProNodeRef(pro_refNode.ID);		                              // 父节点消耗
        // 满足升级条件的父节点不算
        var pro_nodeProgress = pro_nodeRef == null ? null : PluginSingleton<HallowMgr>.Instance.GetNodeProgress(pro_nodeRef);
        int pro_level = pro_nodeProgress == null ? 0 : pro_nodeProgress.level;
        // Walks up the prerequisite chain while each ancestor is below its LevelCondition, adding
        // its costs for levels pro_level up to LevelCondition-1. For example, a parent at level 1
        // with condition 3 adds entries 1 and 2, then the loop moves to the grandparent. The walk
        // stops at the first ancestor that already meets its condition.
        while (pro_nodeRef != null && pro_level < pro_nodeRef.LevelCondition)
        {
            for (int i = pro_level; i < pro_nodeRef.LevelCondition; i++)
            {
                RefHallowNodeUp.CalcuCostItems(pro_nodeRef.CostID, i, rewardDic);
            }

            pro_nodeRef = RefHallowNode.GetProNodeRef(pro_nodeRef.ID);
            pro_nodeProgress = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(pro_nodeRef);
            pro_level = pro_nodeProgress == null ? 0 : pro_nodeProgress.level;
        }

        // Replaces the field that OnUpgrade checks, so that check always matches the cost shown.
        itemList = new List<RewardStruct>(rewardDic.Values);
        #endregion
        ShowUpgradeCost(itemList);
    }

    /// <summary>
    /// false sorts before true, so costs with uniform id 60030 go last. Ties are broken by count,
    /// largest first; for example, counts 5 and 20 order as 20 then 5.
    /// </summary>
    int SortCost(RewardStruct a, RewardStruct b)
    {
        int ret = (a.UniformID == 60030).CompareTo(b.UniformID == 60030);
        if (ret == 0)
        {
            ret = b.count.CompareTo(a.count);
        }
        return ret;
    }

    /// <summary>
    /// Sorts the costs, then fills slots. Gold goes to goldGroup against the player's money; every
    /// other cost fills the three slots in sorted order, and any beyond three are not shown. Each
    /// used slot is renamed 0000, 0001 and so on, by its position.
    /// </summary>
    void ShowUpgradeCost(List<RewardStruct> _itemList)
    {
        _itemList.Sort(SortCost);
        int j = 0;
        bool hasCurrency = false;
        for(int i = 0; i < _itemList.Count; i++)
        {
            RewardStruct item = _itemList[i];
            if(item.ItemType == PrizeType.Gold)
            {
                hasCurrency = true;
                goldGroup.SetSpendGroupValue(item.ItemType, item.ItemID,
                    PluginSingleton<PlayerInforMgr>.Instance.playerInfo.money, item.count, 0, false);
            }
            else
            {
                if(j >= spendGroupList.Count)
                    break;

                var group = spendGroupList[j];
                group.parent.SetActive(true);
                group.SetSpendGroupValue(item.ItemType, item.ItemID,
                    PluginSingleton<ItemMgr>.Instance.GetItemCount(item.ItemID), item.count, 0, false);
                group.UseItemTips(UIWidget.Pivot.Top);
                group.parent.name = j.ToString("D4");
                j++;
            }
        }

        // Clears slots left unused by a shorter cost list.
        for (int i = j; i < spendGroupList.Count; i++)
        {
            spendGroupList[i].parent.SetActive(false);
        }

        spendGrid.repositionNow = true;
        goldGroup.parent.SetActive(hasCurrency);
    }

    /// <summary>
    /// Re-parents the single highlight sprite under the chosen slot and centres it there; a null
    /// group hides it.
    /// </summary>
    void ShowSelectEffect(NodeGroup _group)
    {
        if (_group == null)
        {
            sptSelect.gameObject.SetActive(false);
            return;
        }
        sptSelect.gameObject.SetActive(true);
        sptSelect.enabled = true;
        sptSelect.transform.parent = _group.parent.transform;
        sptSelect.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Reads a semicolon-separated list of uniform ids from the general table key
    /// HallowUpgradeCost_ plus the camp's int value. Empty entries, non-numeric entries, unknown
    /// ids and repeated ids are skipped. At most five entries fill the coin slots, in dictionary
    /// enumeration order, and the unused slots are hidden.
    /// </summary>
    void RefreshWindowTopItems()
    {
        var itemRewardDic = new Dictionary<int, RewardStruct>();

        string key = string.Format("HallowUpgradeCost_{0}", (int)camp);
        var itemString = RefGeneral.GetStringValue(key, string.Empty);
        var items = itemString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < items.Length; ++i)
        {
            int uniformID = 0;
            if (int.TryParse(items[i], out uniformID))
            {
                var uniformRef = RefUniformItem.GetRef(uniformID);
                if (uniformRef == null || itemRewardDic.ContainsKey(uniformID))
                    continue;

                var reward = new RewardStruct(uniformRef, (int)ItemMgr.GetItemCount(uniformRef.ItemType, uniformRef.ItemID));
                itemRewardDic.Add(uniformID, reward);
            }
        }

        // This local hides the itemList field, so the upgrade cost list is left untouched.
        List<RewardStruct> itemList = new List<RewardStruct>(itemRewardDic.Values);
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i >= itemGroupList.Count)
                break;

            itemGroupList[i].parent.SetActive(true);
            itemGroupList[i].SetGroupValue(itemList[i]);
        }
        for (int i = itemList.Count; i < itemGroupList.Count; i++)
        {
            itemGroupList[i].parent.SetActive(false);
        }
        uiGrid.repositionNow = true;
    }

    #endregion

    #region event

    void OnHallowNodeSelect(params object[] _objs)
    {
        NodeGroup node = (NodeGroup)_objs[0];

        ViewNode = node;
    }

    // 道具更新时刷新窗口
    void OnUpdateItem(object[] _objs)
    {
        RefreshResetItem();
        RefreshNodeDetail(viewNode);
        RefreshWindowTopItems();
        RefreshBranchNodeList();
    }

    void OnViewSkill()
    {
        BaseWindowWrapper<UpgradeHallowsSkillWindow>.instance.OpenWindow(nodeList);
    }

    /// <summary>
    /// Goes through itemList in order. At the first shortage it shows gain tips for a currency or
    /// opens the access window for an item, then stops. The upgrade request is sent only when every
    /// cost is owned, which includes an empty list. MAX nodes are refused first, since
    /// RefreshNodeDetail doesn't rebuild itemList for them.
    /// </summary>
    void OnUpgrade()
    {
        if (viewNode == null || viewNode.refNode == null)
            return;

        if (viewNode.state == HallowNodeState.MAX)
            return;

        int hadItemCount = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            RewardStruct reward = itemList[i];
            if (ItemMgr.GetItemCount(reward.ItemType, reward.ItemID) >= reward.count)
            {
                hadItemCount++;
                continue;
            }
            else
            {
                if (PluginSingleton<GeneralDefine>.Instance.IsCurrency(reward.ItemType))
                {
                    WinMsg.SendMsg(WinMsgType.DISPLAY_GAIN_TIPS, new object[] { reward.ItemType, reward.ItemID });
                }
                else
                {
                    BaseWindowWrapper<UpgradeHallowsAccessWindow>.instance.OpenWindow(reward.uniformData);
                }
                break;
            }
        }

        if(hadItemCount == itemList.Count)
            PluginSingleton<HallowMgr>.Instance.Send_C2003_HallowNodeUpgrade(viewNode.refNode.ID);
    }

    /// <summary>
    /// Opens a confirmation showing the owned count of the reset item. On accept it sends the reset
    /// request if that count, read when the prompt opened, is at least 1; otherwise it points the
    /// player to a way to obtain the item.
    /// </summary>
    void OnReset()
    {
        var itemID = RefFactor.GetRefFactor("HallowResetUseItem").Value;
        var uniformItem = RefUniformItem.GetRef(itemID);
        if (uniformItem == null)
            return;

        int bagHas = (int)ItemMgr.GetItemCount(uniformItem.ItemType, uniformItem.ItemID);
        string tips = GameMessage.GetLang("HallowNodeReset", bagHas);

        BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(tips,
            GameMessage.GetLang("Cancel"), 
            GameMessage.GetLang("$Win_SystemPrompt_Accept"),
            UnityEngineExtends.DoNothing,
            () => {
                if (bagHas > 0)
                {
                    PluginSingleton<HallowMgr>.Instance.Send_C2005_HallowResetNode(camp);
                }
                else
                {
                    if (PluginSingleton<GeneralDefine>.Instance.IsCurrency(uniformItem.ItemType))
                    {
                        WinMsg.SendMsg(WinMsgType.DISPLAY_GAIN_TIPS, new object[] { uniformItem.ItemType, uniformItem.ItemID });
                    }
                    else
                    {
                        BaseWindowWrapper<UpgradeHallowsAccessWindow>.instance.OpenWindow(uniformItem);
                    }
                }
            }, false);
    }

    /// <summary>
    /// A successful reply can list several node ids, as when a chain of prerequisites is upgraded
    /// together. For each id it refreshes the detail if that node is selected and replays the
    /// upgrade effect on its icon, stopping any earlier one first. After the loop it plays the
    /// window effect and rebuilds the branch areas.
    /// </summary>
    void S2003_HallowNodeUpgrade(CrystalNetClient.NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<c2g.S_HallowNodeUpgrade.data>();
        if (packet.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;

        for (int i = 0; i < packet.nodeIds.Count; i++)
        {
            int id = packet.nodeIds[i];
            RefHallowNode refNode = RefHallowNode.GetRef(id);
            if (refNode == null)
                continue;

            if (viewNode.refNode == refNode)
            {
                RefreshNodeDetail(viewNode);
            }

            var nodeGroup = GetNodeGroup(refNode);
            if(nodeGroup != null)
            {
                UINormalEffect.StopEffect(nodeGroup.sptIcon.gameObject);
                UINormalEffect.BeginEffect(this, "UI_Hallows1", nodeGroup.sptIcon.gameObject, 0, 1f, true);
            }
        }

        UINormalEffect.BeginEffect(this, "UI_Hallows2", effectPlace1, 0, 1f, true);
        RefreshBranchNodeList();
    }

    /// <summary>
    /// Refreshing waits until the reset effect finishes; the callback is added as one-shot.
    /// RefreshWindow re-selects a node, but the ViewNode setter skips the refresh when the same
    /// slot is chosen, so the detail is refreshed explicitly as well.
    /// </summary>
    void S2005_HallowResetNode(CrystalNetClient.NetworkPacket _msg)
    {
        var packet = _msg.GetPacketData<c2g.S_HallowResetNode.data>();
        if (packet.result != core.ProtoEnum.GeneralErrorResult.SUCCESS)
            return;

        var effect = UINormalEffect.BeginEffect(this, "UI_Hallows4", effectPlace2, 0, 1f, true);
        EventDelegate.Add(effect.OnFinished, () => {
            RefreshWindow();
            RefreshNodeDetail(viewNode);
        }, true);
    }

    #endregion

    // 大师分支节点管理
    public class BranchNodeProxy : UIGroup
    {
        /// <summary>
        /// The window passed to Init, which is handed on to each of the seven node slots.
        /// </summary>
        public BaseWindow window;
        public UISprite sptStart;
        /// <summary>
        /// Shows the sum of the branch's node levels.
        /// </summary>
        public UILabelEx lblCount;

        /// <summary>
        /// 1-based branch number, compared with RefHallowNode.Branch in GetNodeGroup.
        /// </summary>
        public int branch;
        public bool canFastUp;

        /// <summary>
        /// Seven slots, Node1 to Node7, built in InitGroup.
        /// </summary>
        public List<NodeGroup> nodeGroupList = new List<NodeGroup>();

        public void Init(int _branch, BaseWindow _window, GameObject _parent)
        {
            branch = _branch;
            window = _window;
            InitGroup(_parent);
        }

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);
            sptStart = _parent.GetChildControl<UISprite>("Spt_Start");
            lblCount = _parent.GetChildControl<UILabelEx>("Spt_Start/Lbl_Content");
            nodeGroupList.Clear();
            for (int i = 0; i < 7; i++)
            {
                var trans = "Node" + (i + 1);
                var group = new NodeGroup();
                group.Init(window, _parent.GetChildControl<Transform>(trans).gameObject);
                nodeGroupList.Add(group);
            }
        }

        /// <summary>
        /// Hides the area when the branch has no nodes. Otherwise it sorts the list in place with
        /// the default comparer and fills up to seven slots; extra nodes are ignored. It then
        /// writes the level total (for example, levels 3, 2 and 0 show "5") and runs the
        /// fast-activate scan.
        /// </summary>
        public void SetGroupValue(CampType _camp, List<RefHallowNode> _nodeList)
        {
            var count = _nodeList.Count;
            parent.SetActive(count > 0);
            if (count == 0)
                return;

            _nodeList.Sort();

            int allLevelOwn = 0;
            for (int i = 0; i < _nodeList.Count; i++)
            {
                var node = _nodeList[i];
                if (i >= nodeGroupList.Count)
                    break;

                var group = nodeGroupList[i];
                group.parent.SetActive(true);
                group.SetGroupValue(node);
                group.lblTip.gameObject.SetActive(false);

                allLevelOwn += group.nodeLevel;
            }
            lblCount.text = allLevelOwn.ToString();          // 计算各个大师分支下的所有节点……
            int fastActiveIndex = -1;
            Dictionary<int, RewardStruct> rewardDic = new Dictionary<int, RewardStruct>();
            // The scan walks the slots in order and skips MAX nodes. For each node it counts
            // consecutive levels, from its current level up to its target, that the player can
            // afford. The target is LevelCondition, or 1 when that is not positive. Costs build up
            // in rewardDic across levels and nodes, so each check is against the running total.
            // The scan ends at the first node that can't reach its target.
            int ownCount = Mathf.Min(_nodeList.Count, nodeGroupList.Count);

            // 当前大师分支是否可以提示快速激活，如果快速激活则自动选中第一个可以激活的节点
            #region
            for (int i = 0; i < ownCount; i++)
            {
                var node = nodeGroupList[i];
                var refNode = node.refNode;
                if (node.state == HallowNodeState.MAX)
                    continue;

                int useGoldCanActive = 0;         // 可以使用水晶币激活的等级
                int maxAwake = refNode.LevelCondition > 0 ? refNode.LevelCondition : 1;
                // For example, a node at level 0 with LevelCondition 2 should activate 2 levels. A
                // node already at or above its target gets 0, its inner loop doesn't run, and the
                // scan carries on to the next node.
                int shouldActive = Mathf.Max(maxAwake - node.nodeLevel, 0);    // 一共应该花多少水晶币激活
                for (int j = node.nodeLevel; j < maxAwake; j++)
                {
                    var nodeUp = RefHallowNodeUp.GetRef(refNode.CostID, j + 1);
                    if (nodeUp == null)
                        continue;

                    var items = nodeUp.GetItemList();
                    int hadItemCount = 0;
                    for (int k = 0; k < items.Count; k++)
                    {
                        var reward = items[k];
                        if (rewardDic.ContainsKey(reward.UniformID))
                        {
                            rewardDic[reward.UniformID].count += reward.count;
                        }
                        else rewardDic.Add(reward.UniformID, reward);

                        // Checks ownership against the running total for this item, not just this
                        // level's amount.
                        bool hasItem = ItemMgr.CheckItemCount(reward.ItemType, rewardDic[reward.UniformID].count, reward.ItemID);
                        if (hasItem)
                        {
                            hadItemCount++;
                        }
                        else break;
                    }

                    if (hadItemCount == items.Count)
                    {
                        useGoldCanActive++;
                    }
                    else
                    {
                        break;
                    }
                }

                // Records the last node in the scan that can afford at least one level.
                if (useGoldCanActive > 0)
                {
                    fastActiveIndex = i;
                }

                if (shouldActive != useGoldCanActive)
                {
                    break;
                }
            }

            // An index of 0 fails this test, so the first slot never shows the tip. The tip
            // appears only if the chosen node is still unactivated.
            if(fastActiveIndex > 0)
            {
                var group = nodeGroupList[fastActiveIndex];
                group.lblTip.gameObject.SetActive(group.nodeLevel == 0);
            }
            #endregion
        }
    }
}
