using System;
using System.Collections.Generic;
using core;
using CrystalNetClient;
using UnityEngine;

public class GuildLineUpWindow : BaseWindowWrapper<GuildLineUpWindow>
{
	private class TeamWaitingGroup
	{
		private UILabel lblName;

		private UILabel lblPower;

		private UILabel lblGuildName;

		private GameObject sptSignMe;

		private UILabel lblNumber;

		private UISprite sprIcon;

		private UILabel lblLv;

		private UISprite sptBorder;

		private UISprite sptMark;

		public GameObject parents;

		public void OnInit(GameObject _parents)
		{
			parents = _parents;
			lblName = _parents.GetChildControl<UILabel>("Lbl_Name");
			lblPower = _parents.GetChildControl<UILabel>("Lbl_Dps");
			lblGuildName = _parents.GetChildControl<UILabel>("Lbl_GuildName");
			_parents.GetChildControl<Transform>("Lbl_Server").gameObject.SetActive(false);
			sptSignMe = _parents.GetChildControl<Transform>("Spt_SignMe").gameObject;
			lblNumber = _parents.GetChildControl<UILabel>("Lbl_Queue");
			sprIcon = _parents.GetChildControl<UISprite>("Spt_Icon");
			lblLv = _parents.GetChildControl<UILabel>("Lbl_Lv");
			sptBorder = _parents.GetChildControl<UISprite>("Spt_Border");
			sptMark = _parents.GetChildControl<UISprite>("Spt_Mark");
		}

		public void OnSetValue(GuildWarFightQueueItem.data data, int i)
		{
			lblName.text = data.playerName;
			lblPower.text = GameMessage.GetLang("krGuildQueuePower", data.fightPower);
			lblGuildName.text = GameMessage.GetLang("krGuildQueueGuildName", data.guildName);
			// The current player is marked by taking scid modulo 1000000000 and comparing the
			// remainder to the local player id; for example scid 3000012345 gives 12345.
			sptSignMe.SetActive(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id == data.scid % 1000000000L);
			lblNumber.text = GameMessage.GetLang("$Win_WaitingQueue", i + 1);
			RefIcon.SetSprite(sprIcon, data.headID);
			lblLv.text = data.lvl.ToString();
			RefBorder border = RefBorder.GetBorder(data.boardID);
			if (border != null)
			{
				RefIcon.SetSprite(sptBorder, border.IconID);
				RefIcon.SetSprite(sptMark, border.MarkID);
			}
			else
			{
				// When the player's frame id has no entry, frame 1 is used; if that is missing
				// too, the previous sprites stay.
				border = RefBorder.GetBorder(1);
				if (border != null)
				{
					RefIcon.SetSprite(sptBorder, border.IconID);
					RefIcon.SetSprite(sptMark, border.MarkID);
				}
			}
		}
	}

	private UILabelEx lblWaitingCount;

	private UIButton btnLeave;

	private GameObject teamPrefab;

	private UIPanel teamPanel;

	private UITable teamTable;

	private UIScrollView teamScrollView;

	private UIButton btnRule;

	private UIButton btnChat;

	private UILabel chatButtonRedLabel;

	private List<TeamWaitingGroup> waitingList = new List<TeamWaitingGroup>();

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		lblWaitingCount = uiPrefab.GetChildControl<UILabelEx>("Lbl_MasterGuild");
		btnLeave = uiPrefab.GetChildControl<UIButton>("Btn_Leave");
		EventDelegate.Set(btnLeave.onClick, OnLeave);
		teamPrefab = uiPrefab.GetChildControl<Transform>("UISv_Team/Prefab_Team").gameObject;
		teamPanel = uiPrefab.GetChildControl<UIPanel>("UISv_Team/Panel");
		teamScrollView = uiPrefab.GetChildControl<UIScrollView>("UISv_Team/Panel");
		teamTable = uiPrefab.GetChildControl<UITable>("UISv_Team/Panel/UIGrid");
		teamTable.sorting = UITable.Sorting.Alphabetic;
		// Adds the scroll view reset to the table's reposition callback, so the list scrolls back
		// to the start after every relayout.
		teamTable.onReposition = ((UITable.OnReposition)Delegate.Combine(teamTable.onReposition, new UITable.OnReposition(teamScrollView.ResetPosition)));
		subUIPanels.Add(teamPanel);
		btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
		EventDelegate.Set(btnRule.onClick, OnRuleClick);
		if (PluginSingleton<VersionMgr>.Instance.ruGuildWarChat)
		{
			btnChat = uiPrefab.GetChildControl<UIButton>("Btn_Chat");
			EventDelegate.Set(btnChat.onClick, DefaultOpen.OpenChatWindow);
			btnChat.gameObject.SetActive(true);
			chatButtonRedLabel = btnChat.gameObject.GetChildControl<UILabel>("Lbl_Tag");
			NGUITools.SetActive(chatButtonRedLabel.gameObject, false);
			chatButtonRedLabel.text = string.Empty;
		}
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		// The chat handler is registered on open and removed on close, so the unread marker
		// updates only while this window is showing.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(2, 22, OnChatNotify, false);
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(2, 22, OnChatNotify);
	}

	protected override void OnOpen()
	{
		base.OnOpen();
	}

	public void OnRefresh()
	{
		int num = 0;
		List<GuildWarFightQueueItem.data> guildFightQueue = PluginSingleton<GuildWarMgr>.Instance.guildFightQueue;
		for (int i = 0; i < guildFightQueue.Count; i++)
		{
			TeamWaitingGroup teamWaitingGroup = null;
			if (i >= waitingList.Count)
			{
				teamWaitingGroup = new TeamWaitingGroup();
				teamWaitingGroup.OnInit(NGUITools.AddChild(teamTable.gameObject, teamPrefab));
				waitingList.Add(teamWaitingGroup);
			}
			// Rows are pooled: a new row is created only when the queue is longer than any earlier
			// one, then reused on every later refresh.
			teamWaitingGroup = waitingList[i];
			teamWaitingGroup.parents.SetActive(true);
			// Naming rows by index works with the alphabetic table sorting, which keeps rows in
			// queue order for single-digit counts only; "10" sorts before "2".
			teamWaitingGroup.parents.name = i.ToString();
			teamWaitingGroup.OnSetValue(guildFightQueue[i], i);
			// Builds the full scid for the local player as server times 1000000000 plus id, so
			// server 3 and id 12345 give 3000012345.
			long ownScid = Singleton<LoginMgr>.Instance.selectServer * 1000000000L;
			ownScid += PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id;
			Debug.LogError("temp  " + ownScid);
			if (guildFightQueue[i].scid == ownScid)
			{
				Debug.LogError("ok");
				// If the local player is not found, num stays 0, the same value shown for the
				// first slot.
				num = i;
			}
		}
		// Pooled rows past the current queue length are hidden, not destroyed, so a shorter queue
		// leaves them ready for reuse.
		for (int j = guildFightQueue.Count; j < waitingList.Count; j++)
		{
			waitingList[j].parents.SetActive(false);
		}
		teamTable.repositionNow = true;
		lblWaitingCount.text = GameMessage.GetLang("$Win_WaitingForBattle", num);
	}

	public void OnLeave()
	{
		PluginSingleton<GuildWarMgr>.Instance.Send_GuildWar_ReqLeaveGuildFightQueue(PluginSingleton<GuildWarMgr>.Instance.id);
	}

	private void OnRuleClick()
	{
		BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.GuildWar);
	}

	private void OnChatNotify(NetworkPacket _msg)
	{
		// chatButtonRedLabel exists only when the guild-war chat flag was set during init.
		if (!PluginSingleton<UnlockFunctionMgr>.Instance.IsReadyOrUnlock(UnlockType.Chat, false))
		{
			chatButtonRedLabel.gameObject.SetActive(false);
		}
		else if (PluginSingleton<DownloadMgr>.Instance.delayDownLoadList.Count <= 0)
		{
			// The unread marker is left unchanged while the chat window is open or downloads are
			// still pending.
			if (!BaseWindowWrapper<ChatWindow>.instance.hasOpen)
			{
				chatButtonRedLabel.gameObject.SetActive(Singleton<ChatMgr>.Instance.GetNewChatCount() > 0);
			}
		}
	}
}
