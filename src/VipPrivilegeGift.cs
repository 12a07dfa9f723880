/*
 * Shows the contents of one reward id as a list: gold goes into a single currency display and
 * every other reward into a pooled item slot. OpenWindowWithRwdId is the entry point. It stores
 * the id, opens the window, hides the previous contents and then fills them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class VipPrivilegeGift : BaseWindowWrapper<VipPrivilegeGift>
{
    private UIPanel itemPanel;
    private UITable itemTable;
    private GameObject goldGO;
    private UILabel goldNumLabel;
    private Dictionary<int, ItemGroup> rewards = new Dictionary<int, ItemGroup>();
    private int rwdId;

    public VipPrivilegeGift()
    {
    }

    protected override void OnInitUIControlLogic()
    {
        this.itemPanel = this.uiPrefab.GetChildControl<UIPanel>("UISv_Gift/Panel");
        this.itemTable = this.uiPrefab.GetChildControl<UITable>("UISv_Gift/Panel/UIGrid");
        this.goldGO = this.uiPrefab.GetChildControl<Transform>("UISv_Gift/Panel/Prefab_Currency").gameObject;
        this.goldNumLabel = this.goldGO.GetChildControl<UILabel>("Lbl_Num");
        this.subUIPanels.Add(this.itemPanel);
    }

    public void OpenWindowWithRwdId(int _rwdId)
    {
        this.rwdId = _rwdId;
        Open();
        // Hiding comes first because slots are reused; without it, items from a longer earlier
        // reward would stay visible.
        this.ClearUI();
        this.RefreshUI();
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
    }

    private void ClearUI()
    {
        NGUITools.SetActive(this.goldGO, false);
        foreach(KeyValuePair<int, ItemGroup> keyValuePair in this.rewards)
            keyValuePair.Value.Show(false);
    }

    private void RefreshUI()
    {
        // A null list leaves the window with everything hidden by ClearUI.
        List<RewardStruct> rewardList = RefReward.GetRewardList(this.rwdId, null);
        if(rewardList == null)
            return;

        int num = 0;
        using(List<RewardStruct>.Enumerator enumerator = rewardList.GetEnumerator())
        {
            while(enumerator.MoveNext())
            {
                RewardStruct current = enumerator.Current;
                // Gold does not use a slot. If several gold entries appear, the last one's count
                // is shown.
                if(current.ItemType == PrizeType.Gold)
                {
                    NGUITools.SetActive(this.goldGO, true);
                    this.goldNumLabel.text = string.Empty + current.count;
                }
                else
                {
                    // Slots are looked up by position num, which counts gold entries too. A
                    // missing slot is created from the Prefab_Reward asset under the table.
                    ItemGroup itemGroup = null;
                    if(!this.rewards.TryGetValue(num, out itemGroup))
                    {
                        GameObject gameobject = PluginSingleton<LocalAssetMgr>.Instance.Load_UI("Prefab_Reward", false, true);
                        GameObject child = NGUITools.AddChild(this.itemTable.gameObject, gameobject);
                        child.name = string.Empty + this.rewards.Count;
                        itemGroup = new ItemGroup();
                        itemGroup.InitGroup(child);
                        this.rewards.Add(this.rewards.Count, itemGroup);
                    }

                    itemGroup.SetGroupValue(current, true);
                    itemGroup.Show(true);
                    itemGroup.UseItemTips(UIWidget.Pivot.Top);
                }

                ++num;
            }
        }

        // Asks the table to lay out its children again now that slots have changed visibility.
        this.itemTable.repositionNow = true;
    }
}
