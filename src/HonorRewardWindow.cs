/*
 * Shows the ranking rewards for one of two reward tables: OpenWnd picks the lower table for arena
 * type 1 and the standard table for any other value, and fills it before opening. Both fill
 * methods share proxyList, reusing existing rows, creating new ones from the template prefab only
 * when needed, and hiding rows past the current table's length. As a result, switching tables
 * reuses the same row objects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

public class HonorRewardWindow : BaseWindowWrapper<HonorRewardWindow>
{
    private UIButton btnClose;

    private UIPanel panel;
    private UITable table;

    private GameObject prefab;

    private List<RefHonourArenaRankingPrize> list;
    private List<RefHonourArenaLowerRankingPrize> listLower;

    private List<HonorRewardProxy> proxyList = new List<HonorRewardProxy>();

    protected override void OnInitUIControlLogic()
    {
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Out");

        panel = uiPrefab.GetChildControl<UIPanel>("UISv_RankList/Panel");
        table = uiPrefab.GetChildControl<UITable>("UISv_RankList/Panel/UIGrid");
        prefab = uiPrefab.GetChildControl<Transform>("UISv_RankList/Prefab_Reward").gameObject;

        proxyList.Clear();

        EventDelegate.Set(btnClose.onClick, DoClose);

        subUIPanels.Add(panel);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        // Repositions again on open, so the rows filled before DoOpen are laid out.
        table.repositionNow = true;
    }

    public void Refresh()
    {
        // The entries are copied in the order the table's Values gives them.
        list = new List<RefHonourArenaRankingPrize>(RefHonourArenaRankingPrize.honourArenaRankingPrize.Values);
        for (int i = 0; i < list.Count; i++)
        {
            RefHonourArenaRankingPrize data = list[i];
            if (null == data)
            {
                continue;
            }
            if (i >= proxyList.Count)
            {
                GameObject go = NGUITools.AddChild(table.gameObject, prefab);
                go.SetActive(true);
                HonorRewardProxy proxy = new HonorRewardProxy(go);
                proxyList.Add(proxy);
            }
            // Row i is filled in place, whether it was just created or is being reused.
            proxyList[i].SetData(data);
        }
        // Leftover rows from a longer table are hidden rather than destroyed.
        for (int i = list.Count; i < proxyList.Count; i++)
        {
            proxyList[i].go.SetActive(false);
        }

        table.repositionNow = true;
    }
    public void RefreshLower()
    {
        listLower = new List<RefHonourArenaLowerRankingPrize>(RefHonourArenaLowerRankingPrize.honourArenaLowerRankingPrize.Values);
        for (int i = 0; i < listLower.Count; i++)
        {
            RefHonourArenaLowerRankingPrize data = listLower[i];
            if (null == data)
            {
                continue;
            }
            if (i >= proxyList.Count)
            {
                GameObject go = NGUITools.AddChild(table.gameObject, prefab);
                go.SetActive(true);
                HonorRewardProxy proxy = new HonorRewardProxy(go);
                proxyList.Add(proxy);
            }
            proxyList[i].SetData(data);
        }
        for (int i = listLower.Count; i < proxyList.Count; i++)
        {
            proxyList[i].go.SetActive(false);
        }

        table.repositionNow = true;
    }

    public void OpenWnd(int gloryArenaType)
    {
        // Type 1 selects the lower reward table; any other value uses the standard one.
        if (gloryArenaType == 1)
        {
            RefreshLower();
        }
        else
        {
            Refresh();
        }

        DoOpen();
    }
}
