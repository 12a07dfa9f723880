/*
 * Shows one summary row for each of the four hallow camps. Each row is bound to a fixed child
 * object under the grid. OnInitUIControlLogic builds the rows once, binding GRIFFIN, GOD, HUMAN
 * and VAMPIRE in order. Each OnOpen refreshes every row from HallowMgr and then re-lays out the
 * table. Clicking a row opens UpgradeHallowsNodeWindow for that row's camp.
 */
using System.Collections.Generic;
using System.Linq;using System.Reflection;
using UnityEngine;

public class UpgradeHallowsWindow : BaseWindowWrapper<UpgradeHallowsWindow>
{
    UIPanel panel;

    UIScrollView scrollView;
    UITable      table;

    List<UIHallowGroup> campHallowGroupList = new List<UIHallowGroup>();

    public class UIHallowGroup : UIGroup
    {
        public UILabelEx     lblCamp;
        public UILabelEx     lblProgress;
        public Transform     upgradeTip;
        public CampType      camp;
        /// <summary>
        /// The camp must be set before InitGroup runs, because InitGroup uses it for the label text
        /// and for the click callback.
        /// </summary>
        public void Init(CampType _camp, GameObject _parent)
        {
            camp = _camp;
            InitGroup(_parent);
        }

        public override void InitGroup(GameObject _parent)
        {
            base.InitGroup(_parent);

            groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
            lblCamp     = _parent.GetChildControl<UILabelEx>("Lbl_Type");
            lblProgress = _parent.GetChildControl<UILabelEx>("Lbl_Progress");
            upgradeTip  = _parent.GetChildControl<Transform>("Spt_UpgradeTip");
            // The label text comes from a language key built from the enum name, for example
            // "HallowCampType_GOD".
            lblCamp.text = GameMessage.GetLang(string.Format("HallowCampType_{0}", camp.ToString()));
            upgradeTip.gameObject.SetActive(false);
            // The callback reads this group's camp field when the row is clicked.
            SetOnClickCall(() =>
            {
                UpgradeHallowsNodeWindow.instance.OpenWidnow(camp);
            });
        }

        public void SetGroupValue()
        {
            // The object is renamed to the camp's numeric value, zero-padded to three digits. For
            // example, a value of 3 gives "003_Hallow".
            parent.name = string.Format("{0}_Hallow", ((int) camp).ToString("D3"));
            var refInfos = PluginSingleton<HallowMgr>.Instance.GetHallowNodes(camp);

            int allHallow = 0;
            int allMaxHallow = 0;
            // Sums the current levels and the maximum levels across the camp's nodes. A node with
            // no progress entry adds nothing to the current total.
            for (int i = 0; i < refInfos.Count; i++)
            {
                var refInfo = refInfos[i];
                allMaxHallow += refInfo.LevelMax;
                var hallowProgress = PluginSingleton<HallowMgr>.Instance.GetNodeProgress(refInfo.ID);
                if (hallowProgress != null)
                {
                    allHallow += hallowProgress.level;
                }
            }

            // While incomplete, only the current total is coloured red, because "[-]" closes the
            // colour before the slash. For example, levels 3 and 0 against maximums of 5 and 5
            // show a red "3" and then "/10". A fully upgraded camp shows the whole "10/10" in
            // white.
            if (allHallow < allMaxHallow)
                lblProgress.text = string.Format("{0}{1}[-]/{2}", PluginSingleton<GeneralDefine>.Instance.RedColor, allHallow, allMaxHallow);
            else
                lblProgress.text = string.Format("{0}{1}/{2}[-]", PluginSingleton<GeneralDefine>.Instance.WhiteColor, allHallow, allMaxHallow);

            var hallowNodes = PluginSingleton<HallowMgr>.Instance.GetHallowNodes(camp);
            var isCanUpgrade = PluginSingleton<HallowMgr>.Instance.IsHallowCanUpgrade(hallowNodes);
            // The upgrade tip is shown only when HallowMgr reports that some node in this camp can
            // be upgraded.
            upgradeTip.gameObject.SetActive(isCanUpgrade);
        }
    }

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        campHallowGroupList.Clear();

        panel     = uiPrefab.GetChildControl<UIPanel>("UISv_TypeList/Panel");
        scrollView = uiPrefab.GetChildControl<UIScrollView>("UISv_TypeList/Panel");
        table      = uiPrefab.GetChildControl<UITable>("UISv_TypeList/Panel/UIGrid");
        // The "Prefab_Type" template is looked up only so it can be hidden further down.
        var objTypeBtn  = uiPrefab.GetChildControl<UnityEngine.Transform>("UISv_TypeList/Prefab_Type").gameObject;

        // The rows use existing children found by fixed path, so the grid must already contain
        // 001_Hallow through 004_Hallow.
        var strPath = string.Format("UISv_TypeList/Panel/UIGrid/001_Hallow");
        var repair = new UIHallowGroup();
        repair.Init(CampType.GRIFFIN, uiPrefab.GetChildControl<UnityEngine.Transform>(strPath).gameObject);
        campHallowGroupList.Add(repair);

        strPath = string.Format("UISv_TypeList/Panel/UIGrid/002_Hallow");
        var camp = new UIHallowGroup();
        camp.Init(CampType.GOD, uiPrefab.GetChildControl<UnityEngine.Transform>(strPath).gameObject);
        campHallowGroupList.Add(camp);

        strPath = string.Format("UISv_TypeList/Panel/UIGrid/003_Hallow");
        var food = new UIHallowGroup();
        food.Init(CampType.HUMAN, uiPrefab.GetChildControl<UnityEngine.Transform>(strPath).gameObject);
        campHallowGroupList.Add(food);

        strPath = string.Format("UISv_TypeList/Panel/UIGrid/004_Hallow");
        var clothes = new UIHallowGroup();
        clothes.Init(CampType.VAMPIRE, uiPrefab.GetChildControl<UnityEngine.Transform>(strPath).gameObject);        
        campHallowGroupList.Add(clothes);

        objTypeBtn.gameObject.SetActive(false);
        subUIPanels.Add(panel);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        for (int i = 0; i < campHallowGroupList.Count; i++)
        {
            campHallowGroupList[i].SetGroupValue();
        }
        // The table is repositioned after every row refresh, so the layout reflects the latest row
        // state.
        table.Reposition();
    }
}
