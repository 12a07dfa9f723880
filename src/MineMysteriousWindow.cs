/*
 * Shows the nine slots of a player's secret mine and lets the viewer open one, in either the
 * viewer's own mine or a friend's. OpenMineMysteryWindow stores the owner's id, calls DoOpen,
 * picks which controls show for the owner or for a friend, and selects slot 0. OnPreOpen registers
 * six packet handlers and the slot-selection message, then requests the full cave info for that
 * id; OnPreClose removes the same registrations. Replies redraw the slot groups and, for the owner
 * only, the three-stage reward bar from lists held by AdventureMineMgr. A click on a slot group
 * moves the shared highlight onto it and broadcasts its index, which the window keeps in index for
 * the open request.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineMysteriousWindow : BaseWindowWrapper<MineMysteriousWindow>
{
	#region Variable Field

	/// <summary>
	/// Number of slot groups, built from Grid/1 to Grid/9; it is also the denominator of the
	/// progress bar.
	/// </summary>
	public const int Max_Mine_Count = 9;

	private UIButton close;
	private UIProgressBarEx progress;
	private UILabelEx mysDesc;
	private UIButton friendBtn;
	private UIButton myselfBtn;
	private UILabelEx cost;
	private UILabelEx free;
	private GameObject selectGo;
	/// <summary>
	/// Selected slot index, or null when nothing is selected; OnPreOpen resets it to null and
	/// OnSelectedMineSlot sets it.
	/// </summary>
	private int? index;
	/// <summary>
	/// Id of the mine's owner, sent with both the query request and the open request.
	/// </summary>
	private long playerCid;
	private bool isFriend; //是否好友进入
	/// <summary>
	/// Slot views indexed by slot id, so RefreshMineSlot can address them by SecretSlot.slotId.
	/// </summary>
	private MineMysteryGroup[] mines = new MineMysteryGroup[Max_Mine_Count];
	/// <summary>
	/// Three stage views under the progress bar, one per entry in secretRewards.
	/// </summary>
	private TreasureStageGroup[] stageRewardList = new TreasureStageGroup[3];

	/// <summary>
	/// View of one slot: an open slot shows its icon, count and the player name from the slot; a
	/// closed slot shows only the lock sprite.
	/// </summary>
	private class MineMysteryGroup : UIGroup
	{
		private UISprite reward;
		private UILabelEx rewardNum;
		private UILabelEx playerName;
		private UISprite sptLock;
		private GameObject selectGo;
		private int index;
		/// <summary>
		/// Starts as an empty SecretSlot, so isOpen can be read before the first SetMineSlot call.
		/// </summary>
		public SecretSlot slot = new SecretSlot();

		public MineMysteryGroup(int _idx)
		{
			this.index = _idx;
		}

		public override void InitGroup(GameObject _parent, params object[] objs)
		{
			base.InitGroup(_parent);
			// The highlight object is shared by all nine groups and arrives as the first extra
			// argument.
			selectGo = (GameObject)objs[0];
			reward = _parent.GetChildControl<UISprite>("Spt_Icon");
			rewardNum = _parent.GetChildControl<UILabelEx>("Lbl_Num");
			playerName = _parent.GetChildControl<UILabelEx>("Lbl_Name");
			sptLock = _parent.GetChildControl<UISprite>("Spt_Lock");
			// Adds a UIEventTrigger to the slot object so the group can receive clicks.
			groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
			SetOnClickCall(OnSelect);
		}

		public void SetMineSlot(SecretSlot _slot)
		{
			this.slot = _slot;

			if (_slot.isOpen)
			{
				RefIcon.SetSprite(reward, RefUniformItem.GetItemIconID(_slot.uniform.ItemType, _slot.uniform.ItemID));
				rewardNum.text = _slot.uniformCount.ToString();
				playerName.text = _slot.playerName;
			}
			else
			{
				// Clears the icon, so a closed slot carries no item sprite.
				RefIcon.SetSprite(reward, string.Empty);
			}

			sptLock.gameObject.SetActive(!_slot.isOpen);
			reward.gameObject.SetActive(_slot.isOpen);
			rewardNum.gameObject.SetActive(_slot.isOpen);
			playerName.gameObject.SetActive(_slot.isOpen);
		}

		private void OnSelect()
		{
			// Reparenting moves the single shared highlight under this slot, so only one slot
			// looks selected at a time.
			selectGo.transform.parent = this.parent.transform;
			selectGo.transform.localPosition = Vector3.zero;
			selectGo.gameObject.SetActive(true);
			// The window handles this message in OnSelectedMineSlot.
			WinMsg.SendMsg(WinMsgType.OnSelectMysteryMineSlot, index);
		}
	}

	#endregion

	#region Logic Function

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();

		close = uiPrefab.GetChildControl<UIButton>("Btn_Out");
		EventDelegate.Set(close.onClick, this.DoClose);

		progress = uiPrefab.GetChildControl<UIProgressBarEx>("UIPrg_RewardOther");

		mysDesc = uiPrefab.GetChildControl<UILabelEx>("Spt_Bg/Spt_LeftBg/Lbl_Tip1");
		friendBtn = uiPrefab.GetChildControl<UIButton>("Btn_Friend");
		myselfBtn = uiPrefab.GetChildControl<UIButton>("Btn_Sure");
		// Both buttons share one handler, and OnBtnSure tells the two cases apart through
		// isFriend.
		EventDelegate.Set(friendBtn.onClick, OnBtnSure);
		EventDelegate.Set(myselfBtn.onClick, OnBtnSure);
		cost = uiPrefab.GetChildControl<UILabelEx>("Btn_Sure/Lbl_Money");
		free = uiPrefab.GetChildControl<UILabelEx>("Btn_Sure/Lbl_Content");
		selectGo = uiPrefab.GetChildControl<Transform>("Spt_Select").gameObject;

		for (int i = 0; i < Max_Mine_Count; i++)
		{
			MineMysteryGroup mine = new MineMysteryGroup(i);
			// Child names are 1-based: slot index 0 lives at Grid/1.
			string path = string.Format("Grid/{0}", (i + 1).ToString());
			mine.InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject, selectGo);
			mines[i] = mine;
		}

		for (int i = 0; i < stageRewardList.Length; i++)
		{
			stageRewardList[i] = new TreasureStageGroup();
			// Stage view i maps to Spt_Point(i+1) under the progress bar.
			stageRewardList[i].InitGroup(uiPrefab.GetChildControl<Transform>("UIPrg_RewardOther/Spt_Point" + (i + 1)).gameObject);
		}
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		index = null;

		selectGo.SetActive(false);

		// Handlers for the six cave replies and pushes, all in group 32 with codes 24 to 29.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 24, S2018_MineCave_QuerySecretCaveFullInfo, false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 25, S2019_MineCave_OpenRewardBox, false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 26, S201a_MineCave_OpenRewardSlot, false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 27, S201b_MineCave_TreasureBoxUpdate, false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 28, S201c_MineCave_OpenFriendRewardSlotNumUpdate, false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 29, S201d_MineCave_SecretOpenPrizeUpdate, false);

		WinMsg.RegisterMsg(WinMsgType.OnSelectMysteryMineSlot, OnSelectedMineSlot);

		// Requests the full state of the owner's slots; the reply arrives in
		// S2018_MineCave_QuerySecretCaveFullInfo.
		PluginSingleton<AdventureMineMgr>.Instance.C2018_MineCave_QuerySecretCaveFullInfo(playerCid);

	}

	protected override void OnPreClose()
	{
		base.OnPreClose();

		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 24, S2018_MineCave_QuerySecretCaveFullInfo);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 25, S2019_MineCave_OpenRewardBox);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 26, S201a_MineCave_OpenRewardSlot);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 27, S201b_MineCave_TreasureBoxUpdate);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 28, S201c_MineCave_OpenFriendRewardSlotNumUpdate);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 29, S201d_MineCave_SecretOpenPrizeUpdate);

		WinMsg.UnregisterMsg(WinMsgType.OnSelectMysteryMineSlot, OnSelectedMineSlot);
	}

	protected override void OnOpen()
	{
		base.OnOpen();
	}

	protected override void OnClose()
	{
		base.OnClose();
	}

	private void OnSelectedMineSlot(object[] obj)
	{
		// Stores the broadcast index and enables both open buttons only while that slot is still
		// closed.
		index = (int)obj[0];
		friendBtn.isEnabled = !mines[index.Value].slot.isOpen;
		myselfBtn.isEnabled = !mines[index.Value].slot.isOpen;
	}

	private void OnBtnSure()
	{
		// With no selection it shows a tip and sends nothing.
		if (index == null)
		{
			GameMessage.ShowMessage("SelectRewardTips");
			return;
		}

		// Only the owner pays in crystal; a request in a friend's mine skips the balance check.
		if (!isFriend)
		{
			int afterCost = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal;
			// For example, with 50 crystal and a price of 80, the prompt offers to go to recharge
			// and no request is sent.
			if (afterCost < PluginSingleton<AdventureMineMgr>.Instance.secretPrice)
			{
				BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("NoEnough_Crystal"),
									GameMessage.GetLang("Cancel"), GameMessage.GetLang("GotoNow"), UnityEngineExtends.DoNothing, DefaultOpen.OpenRechargeWindow, false);
				return;
			}
		}

		// The reply comes back in S201a_MineCave_OpenRewardSlot.
		PluginSingleton<AdventureMineMgr>.Instance.C201a_MineCave_OpenRewardSlot(playerCid, index.Value);
	}

	public void OpenMineMysteryWindow(long _cid)
	{
		this.playerCid = _cid;
		DoOpen();
		// A mine counts as a friend's whenever its owner id differs from the local player's id.
		isFriend = playerCid != PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id;

		// The friend view shows the friend button and the tip text; the owner view shows the
		// progress bar and the paid button instead.
		friendBtn.gameObject.SetActive(isFriend);

		mysDesc.text = GameMessage.GetLang("SecretMineRewardTip", new object[] { PluginSingleton<AdventureMineMgr>.Instance.canExploreTimes });
		mysDesc.gameObject.SetActive(isFriend);

		progress.gameObject.SetActive(!isFriend);
		myselfBtn.gameObject.SetActive(!isFriend);
		// Selects slot 0 by default by placing the highlight on the first slot and broadcasting
		// index 0, the same as a click on that slot.
		selectGo.transform.parent = mines[0].parent.transform;
		selectGo.transform.localPosition = Vector3.zero;
		selectGo.gameObject.SetActive(true);

		WinMsg.SendMsg(WinMsgType.OnSelectMysteryMineSlot, 0);
	}

	private void RefreshMineSlotList()
	{
		// Entry i of the manager's slot list is drawn by group i.
		for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.secretSlots.Count; i++)
		{
			mines[i].SetMineSlot(PluginSingleton<AdventureMineMgr>.Instance.secretSlots[i]);
		}
	}

	private void RefreshMineSlot(SecretSlot _slot)
	{
		// Redraws only the group at the slot's id.
		mines[_slot.slotId].SetMineSlot(_slot);
	}

	private void RefreshStageView()
	{
		// The stage bar is hidden for friends, so nothing is drawn.
		if (isFriend)
		{
			return;
		}

		List<TreaureBox> treaureBoxlist = PluginSingleton<AdventureMineMgr>.Instance.secretRewards;
		int progressNum = 0;
		for (int i = 0; i < treaureBoxlist.Count; i++)
		{
			progressNum = GetProgressNum();
			stageRewardList[i].SetGroupValue(treaureBoxlist[i], progressNum);

			// A box whose boxId is at most the open-slot count and is not yet opened gets the
			// glow; for example, with 4 open slots a box with boxId 3 glows and one with boxId 6
			// does not.
			if (treaureBoxlist[i].boxId <= progressNum && !treaureBoxlist[i].isOpened)
			{
				UIWidgetEffect.BeginEffect(this, "UI_DragonPalace_3", stageRewardList[i].parent, true);
			}
			else
			{
				UIWidgetEffect.StopEffect(stageRewardList[i].parent);
			}
		}

		// For example, 4 open slots give 4/9, about 0.44; with an empty reward list progressNum
		// stays 0.
		progress.value = progressNum * 1f / Max_Mine_Count;
	}

	private int GetProgressNum()
	{
		// Counts open entries in the manager's slot list, not in the nine views.
		int num = 0;

		for (int i = 0; i < PluginSingleton<AdventureMineMgr>.Instance.secretSlots.Count; i++)
		{
			if (PluginSingleton<AdventureMineMgr>.Instance.secretSlots[i].isOpen)
			{
				num += 1;
			}
		}

		return num;
	}

	#endregion
	#region Net Message Handle

	/// <summary>
	/// 秘密岛完整信息返回
	/// </summary>
	private void S2018_MineCave_QuerySecretCaveFullInfo(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_MineCave_QuerySecretCaveFullInfo.data roPacket = _msg.GetPacketData<c2g.S_MineCave_QuerySecretCaveFullInfo.data>();
		// On success it redraws all slots and stages from the manager's lists; the packet fields
		// beyond result are not read here.
		if (roPacket.result == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			RefreshMineSlotList();
			RefreshStageView();
		}
	}

	/// <summary>
	/// 打开宝箱
	/// </summary>
	private void S2019_MineCave_OpenRewardBox(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_MineCave_OpenRewardBox.data roPacket = _msg.GetPacketData<c2g.S_MineCave_OpenRewardBox.data>();
		if (roPacket.result == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			BaseWindowWrapper<GetRewardWindow>.Open();
			BaseWindowWrapper<GetRewardWindow>.instance.SetData(RefReward.GetRewardList(roPacket.prizes));
		}
	}

	/// <summary>
	/// 领取奖励响应
	/// </summary>
	private void S201a_MineCave_OpenRewardSlot(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_MineCave_OpenRewardSlot.data roPacket = _msg.GetPacketData<c2g.S_MineCave_OpenRewardSlot.data>();
		if (roPacket.result == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			// Builds a fresh SecretSlot from the packet and redraws only the group at its slotId.
			SecretSlot slot = new SecretSlot();
			slot.SetData(roPacket.slot);
			RefreshMineSlot(slot);

			BaseWindowWrapper<GetRewardWindow>.Open();  
			BaseWindowWrapper<GetRewardWindow>.instance.SetData(RefReward.GetRewardList(roPacket.prizes));
			int num = GetProgressNum();
			// Maps the open-slot count to its stage index: counts 1 to 3 give 0, 4 to 6 give 1,
			// and 7 to 9 give 2; for example, 6 gives 6/3-1 = 1 and 7 gives 7/3 = 2.
			var idx = num % 3 == 0 ? (num / 3) - 1 : num / 3;

			// Only the stage reached by this count is redrawn.
			stageRewardList[idx].SetGroupValue(PluginSingleton<AdventureMineMgr>.Instance.secretRewards[idx], num);
			progress.value = (float)num / Max_Mine_Count;
			// Sends the new count to other windows; MineSelectWindow uses it to redraw its
			// secret-mine panel.
			WinMsg.SendMsg(WinMsgType.OnModifySecretMineNum, num);
		}
	}

	/// <summary>
	/// 宝箱事件更新
	/// </summary>
	private void S201b_MineCave_TreasureBoxUpdate(CrystalNetClient.NetworkPacket _msg)
	{
		c2g.S_MineCave_TreasureBoxUpdate.data roPacket = _msg.GetPacketData<c2g.S_MineCave_TreasureBoxUpdate.data>();

		TreaureBox box = new TreaureBox();
		box.SetData(roPacket.box);
		// Box ids map to a stage index as boxId / 3 - 1, so ids 3, 6 and 9 go to 0, 1 and 2.
		stageRewardList[(roPacket.box.boxId / 3) - 1].SetGroupValue(box, GetProgressNum());
	}

	/// <summary>
	/// 好友秘密岛可领取次数更新
	/// </summary>
	private void S201c_MineCave_OpenFriendRewardSlotNumUpdate(CrystalNetClient.NetworkPacket _msg)
	{
		// Redraws the friend tip from the count held by AdventureMineMgr; the packet body is not
		// read.
		mysDesc.text = GameMessage.GetLang("SecretMineRewardTip", new object[] { PluginSingleton<AdventureMineMgr>.Instance.canExploreTimes });
	}

	/// <summary>
	/// 打开秘密岛价格通知
	/// </summary>
	private void S201d_MineCave_SecretOpenPrizeUpdate(CrystalNetClient.NetworkPacket _msg)
	{
		// A price of zero shows the free label in place of the cost.
		bool isFreeTimes = PluginSingleton<AdventureMineMgr>.Instance.secretPrice == 0;
		free.gameObject.SetActive(isFreeTimes);
		cost.gameObject.SetActive(!isFreeTimes);
		cost.text = PluginSingleton<AdventureMineMgr>.Instance.secretPrice.ToString();
		// The cost turns red when the player's crystal is below the price, for example 50 crystal
		// against 80.
		cost.color = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= PluginSingleton<AdventureMineMgr>.Instance.secretPrice ? Color.white : Color.red;

		// Reapplies the button state for the currently selected slot.
		friendBtn.isEnabled = !mines[index.Value].slot.isOpen;
		myselfBtn.isEnabled = !mines[index.Value].slot.isOpen;
	}

	#endregion
}
