/*
 * Lists the guild-final point-fight records and opens the review of a single fight.
 * ViewPointRecord in the enemy-point window opens this window and requests the records. The 10/90
 * reply rebuilds the list from GuildFinalMgr.fightRecordList. Each row's view button leads to a
 * 10/91 detail reply, which opens the damage statistics window. Both handlers are registered in
 * OnPreOpen and removed in OnPreClose.
 */
using System.Collections.Generic;
using c2g;
using UnityEngine;

public class GuildWarFinalLogWindow : BaseWindowWrapper<GuildWarFinalLogWindow>
{
	private UIButton btnClose;

	private UIPanel recordPanel;

	private UITable recordTable;

	private GameObject recordPrefab;

	private GameObject noneRecord;

	private List<UIPlayerFightGroup> recordListView = new List<UIPlayerFightGroup>();

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Out");
		EventDelegate.Add(btnClose.onClick, OnReturn);
		recordPanel = uiPrefab.GetChildControl<UIPanel>("UISv_RecordList/Panel");
		recordTable = uiPrefab.GetChildControl<UITable>("UISv_RecordList/Panel/UIGrid");
		recordListView.Clear();
		recordPrefab = uiPrefab.GetChildControl<Transform>("UISv_RecordList/Group_Record").gameObject;
		// The template row stays hidden, and the list rows are clones of it placed under the
		// table.
		recordPrefab.SetActive(false);
		subUIPanels.Add(recordPanel);
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 90, S0a5a_FightRecordList, false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 91, S0a5b_FightRecordDetail, false);
	}

	protected override void OnOpen()
	{
		base.OnOpen();
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 90, S0a5a_FightRecordList);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 91, S0a5b_FightRecordDetail);
	}

	private void RefreshRecordList()
	{
		// Existing rows are reused by index, and the template is cloned only when the records
		// outnumber the rows. EventDelegate.Set replaces the view handler, so repeated refreshes
		// do not stack clicks.
		for (int i = 0; i < PluginSingleton<GuildFinalMgr>.Instance.fightRecordList.Count; i++)
		{
			if (i >= recordListView.Count)
			{
				UIPlayerFightGroup uIPlayerFightGroup = new UIPlayerFightGroup();
				uIPlayerFightGroup.InitGroup(NGUITools.AddChild(recordTable.gameObject, recordPrefab));
				recordListView.Add(uIPlayerFightGroup);
			}
			UIPlayerFightGroup uIPlayerFightGroup2 = recordListView[i];
			uIPlayerFightGroup2.SetGroupValue(PluginSingleton<GuildFinalMgr>.Instance.fightRecordList[i]);
			EventDelegate.Set(uIPlayerFightGroup2.viewReport.onClick, uIPlayerFightGroup2.ViewGuildFinalReport);
		}
		// Rows past the record count are hidden rather than destroyed; for example, 3 records
		// after 5 hide rows 3 and 4.
		for (int j = PluginSingleton<GuildFinalMgr>.Instance.fightRecordList.Count; j < recordListView.Count; j++)
		{
			recordListView[j].parent.SetActive(false);
		}
		recordTable.Reposition();
	}

	private void S0a5a_FightRecordList(CrystalNetClient.NetworkPacket _msg)
	{
		RefreshRecordList();
	}

	private void S0a5b_FightRecordDetail(CrystalNetClient.NetworkPacket _msg)
	{
		S_GuildFinals_PointFightDetail.data packetData = _msg.GetPacketData<S_GuildFinals_PointFightDetail.data>();
		// A success result opens the returned fight review, and any other result shows a
		// read-failure message.
		if (packetData.result == core.ProtoEnum.GeneralErrorResult._GamePlayResultSuccess)
		{
			BaseWindowWrapper<ArenaDamageStatisticsWindow>.instance.OpenRecoredInfo(packetData.fightReview, false);
		}
		else
		{
			GameMessage.ShowMessage("ReadAreanRecordFail");
		}
	}
}
