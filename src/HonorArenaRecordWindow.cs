/*
 * Shows the player's latest honor arena fight records in a table and opens a fight review on
 * request. Up to 10 records from HonorArenaMgr are bound to rows cloned from the Group_Record
 * template; rows are created on demand and reused across openings. Clicking a row's playback
 * button sends a review request, and this window handles the reply while it is open.
 */
using UnityEngine;
using System.Collections.Generic;
using c2g;
using core.ProtoEnum;
using CrystalNetClient;
public class HonorArenaRecordWindow : BaseWindowWrapper<HonorArenaRecordWindow>
{
    UIButton btnClose;
    UITable table;
    UIPanel panel;
    GameObject prefab;
    List<HonourRecordProxy> recordList = new List<HonourRecordProxy>();

    protected override void OnInitUIControlLogic()
    {
        base.OnInitUIControlLogic();
        panel = uiPrefab.GetChildControl<UIPanel>("UISv_RecordList/Panel");
        table = uiPrefab.GetChildControl<UITable>("UISv_RecordList/Panel/UIGrid");
        // HonourRecordProxy names each row 1000000000000000 minus its save time, so a newer record
        // gets the smaller name and sorts first; e.g. save time 2000 gives 999999999998000, ahead
        // of 999999999999000 for save time 1000.
        table.sorting = UITable.Sorting.Alphabetic;
        btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Out");

        prefab = panel.gameObject.GetChildControl<Transform>("Group_Record").gameObject;

        EventDelegate.Set(btnClose.onClick, DoClose);
        subUIPanels.Add(panel);
    }

    protected override void OnPreOpen()
    {
        base.OnPreOpen();
        ProtolHandler.Instance.RegisterHandler((int)EGameType.Activity, (int)EActivityMsg.ReadGloryArenaFightReview, ReadGloryArenaFightReview, false);
    }

    protected override void OnPreClose()
    {
        base.OnPreClose();
        ProtolHandler.Instance.UnregisterHandler((int)EGameType.Activity, (int)EActivityMsg.ReadGloryArenaFightReview, ReadGloryArenaFightReview);
    }

    protected override void OnOpen()
    {
        base.OnOpen();
        RefreshRecordList();
    }

    void RefreshRecordList()
    {
        int recordCount = Mathf.Min(10, HonorArenaMgr.Instance.recordList.Count);
        // This loop only grows the row pool up to recordCount; rows are never removed.
        for (int dataIndex = recordList.Count; dataIndex < recordCount; ++dataIndex)
        {
            recordList.Add(AddGroup());
        }

        for (int groupIndex = 0; groupIndex != recordCount; ++groupIndex)
        {
            recordList[groupIndex].SetGroupValue(HonorArenaMgr.Instance.recordList[groupIndex]);
        }

        // Rows past the data get null, which hides them.
        for (int groupIndex = HonorArenaMgr.Instance.recordList.Count; groupIndex < recordList.Count; ++groupIndex)
        {
            recordList[groupIndex].SetGroupValue(null);
        }

        // Asks the table to re-sort and lay out the rows.
        table.repositionNow = true;
    }

    HonourRecordProxy AddGroup()
    {
        HonourRecordProxy proxy = new HonourRecordProxy();

        GameObject go = NGUITools.AddChild(table.gameObject, prefab);

        proxy.InitGroup(go);

        return proxy;
    }

    #region ptc
    private void ReadGloryArenaFightReview(NetworkPacket packet)
    {
        S_ReadGloryArenaFightReview.data recvMsg = packet.GetPacketData<S_ReadGloryArenaFightReview.data>();

        // On failure the ReadAreanRecordFail message is shown instead of the review.
        if (recvMsg.result == WorldServerResult.succeed)
        {
            ArenaDamageStatisticsWindow.instance.OpenRecoredInfo(recvMsg.fightReview, true);
        }
        else
        {
            GameMessage.ShowMessage("ReadAreanRecordFail");
        }
    }
    #endregion
}
