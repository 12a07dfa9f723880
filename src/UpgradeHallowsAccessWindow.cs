/*
 * Lists the ways to obtain an item. OpenWindow stores the item and opens the window, and OnOpen
 * then calls RefreshWindow, which shows the item with its owned count and builds one row per
 * produce ID. Rows persist in approachList between openings: existing rows are reused in order,
 * extra IDs get new rows cloned from a hidden template, and surplus rows are destroyed. When the
 * item has no produce IDs, a tip label is shown and the rows are left as they are.
 */
using UnityEngine;
using core;
using System.Collections.Generic;

public class UpgradeHallowsAccessWindow : BaseWindowWrapper<UpgradeHallowsAccessWindow>
{
    UIPanel             panel;
    UITable             table;
    GameObject          approachPrefab;
    UILabelEx           lblTip;
    /// <summary>
    /// Rows currently in the table, reused across refreshes; OnClose only hides them.
    /// </summary>
    List<ProduceProxy>  approachList = new List<ProduceProxy>();
    ItemGroup           itemGroup;

    RefUniformItem      refUniformItem;

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        panel = uiPrefab.GetChildControl<UIPanel>("UISv_List/Panel");
        subUIPanels.Add(panel);
        approachPrefab = uiPrefab.GetChildControl<Transform>("UISv_List/Panel/Prefab_Way").gameObject;
        // The template stays hidden; AddItem clones it and activates each clone.
        approachPrefab.SetActive(false);
        table = uiPrefab.GetChildControl<UITable>("UISv_List/Panel/UIGrid");
        lblTip = uiPrefab.GetChildControl<UILabelEx>("Lbl_Tip");

        approachList.Clear();

        itemGroup = new ItemGroup();
        itemGroup.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_Item").gameObject);

        var btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
        if (btnClose != null)
            EventDelegate.Set(btnClose.onClick, Close);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshWindow();
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
    }

    protected override void OnClose()
    {
        base.OnClose();
        for (int index = 0; index < approachList.Count; index++)
        {
            approachList[index].go.SetActive(false);
        }
    }

    void RefreshWindow()
    {
        int itemCount = ItemMgr.GetItemCount(refUniformItem.ItemType, refUniformItem.ItemID);
        RewardStruct item = new RewardStruct(refUniformItem, itemCount);
        itemGroup.SetGroupValue(item, false);

        bool isFind = refUniformItem != null && refUniformItem.ProduceIdList.Count > 0;
        lblTip.gameObject.SetActive(!isFind);

        if (!isFind) return;

        // Snapshot of the old rows, because approachList is rebuilt below. With 3 old rows and 2
        // IDs, two rows are reused and the third is destroyed; with 1 old row and 3 IDs, one is
        // reused and two are added.
        List<ProduceProxy> curProduceProxyList = new List<ProduceProxy>(approachList);

        approachList.Clear();
        int curCount = 0;
        int tmpCount = curProduceProxyList.Count;
        foreach (int produceId in refUniformItem.ProduceIdList)
        {
            if (tmpCount > curCount)
            {
                ProduceProxy produceProxy = curProduceProxyList[curCount];
                produceProxy.SetData(produceId, refUniformItem);
                approachList.Add(produceProxy);
            }
            else
            {
                AddItem(produceId, refUniformItem);
            }
            curCount++;
        }
        for (int index = curCount; index < tmpCount; index++)
        {
            ProduceProxy produceProxy = curProduceProxyList[index];
            produceProxy.go.Destroy();
        }
        // Asks the table to re-lay out its children after rows were added or destroyed.
        table.repositionNow = true;
    }

    public void AddItem(int produceId, RefUniformItem _uniformItem)
    {
        GameObject go = NGUITools.AddChild(table.gameObject, approachPrefab);
        go.SetActive(true);
        ProduceProxy approachProxy = new ProduceProxy(go);
        approachProxy.SetData(produceId, _uniformItem);
        table.repositionNow = true;
        approachList.Add(approachProxy);
    }

    public void OpenWindow(RefUniformItem _refUniformItem)
    {
        // A null item leaves the window unopened and keeps the previous item.
        if (_refUniformItem == null) return;

        // Stored first because RefreshWindow, run from OnOpen, reads this field.
        refUniformItem = _refUniformItem;

        Open();
    }
}
