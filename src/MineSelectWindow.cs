/*
 * Shows the mine selection screen with four cave entry buttons, a secret-mine panel and a row of
 * up to five item counts. OnPreOpen registers handlers for the cave list and the secret-mine
 * summary, hooks the return event and the OnModifySecretMineNum message, then sends both queries;
 * OnPreClose undoes all four. Cave data in AdventureMineMgr.mineCaves locks or unlocks each button
 * and starts or stops its effect. The summary reply, or a count sent by MineMysteriousWindow, sets
 * secretNum and redraws the secret-mine panel. A click on an unlocked cave opens MineWindow, and a
 * click on the panel opens MineMysteriousWindow once the secret mine is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class MineSelectWindow : BaseWindowWrapper<MineSelectWindow>
{

	#region Variable Field

	/// <summary>
	/// Entry button for one cave type; clicks are refused while isUnlock is false.
	/// </summary>
	public class UIButtonGroup : UIGroup
	{
		public BaseWindow window;
		public MineCaveType caveType;
		public UISprite sptLockTag;
		public bool isUnlock;

		/// <summary>
		/// Panel on the lock sprite, added to the window's subUIPanels at init.
		/// </summary>
		public UIPanel panelLock;
		public UIPanel itemPanel;

		public override void InitGroup(GameObject _parent)
		{
			base.InitGroup(_parent);
			groupButton = NGUITools.AddMissingComponent<UIEventTrigger>(_parent);
			sptLockTag = _parent.GetChildControl<UISprite>("Spt_Lock");
			SetOnClickCall(this.OnSelectedElementDungeon);
			panelLock = sptLockTag.GetComponent<UIPanel>();
			itemPanel = _parent.GetChildControl<UIPanel>("Reward");
		}

		public void SetGroupValue(BaseWindow _window, MineCaveType _caveType)
		{
			this.window = _window;
			this.caveType = _caveType;
		}

		public void SetState(bool _isUnlock)
		{
			this.isUnlock = _isUnlock;
			sptLockTag.gameObject.SetActive(!_isUnlock);
		}

		public void PlayerEffect(bool _isPlay)
		{
			// An unmatched cave type leaves the effect path empty.
			string path = string.Empty;
			switch (caveType)
			{
				case MineCaveType.Desert: path = "UI_MineSelect_2"; break;
				case MineCaveType.Ice: path = "UI_MineSelect_1"; break;
				case MineCaveType.Cave: path = "UI_MineSelect_3"; break;
				case MineCaveType.Hell: path = "UI_MineSelect_4"; break;
			}

			if (_isPlay)
			{
				// Starts the cave's effect on the button, owned by the window passed to
				// SetGroupValue.
				UINormalEffect.BeginEffect(window, path, parent.gameObject, 0f, 10000f, true);
			}
			else
			{
				StopEffect();
			}
		}

		public override void StopEffect()
		{
			UINormalEffect.StopEffect(parent.gameObject);
		}

		private void OnSelectedElementDungeon()
		{
			if (!isUnlock)
			{
				GameMessage.ShowMessage("FuncNotOpen");
				return;
			}

			// An unlocked cave opens MineWindow for the local player's own id.
			BaseWindowWrapper<MineWindow>.instance.OpenMineWindow(caveType, PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id);
		}
	}

	/// <summary>
	/// One button group per cave type, filled in OnInitUIControlLogic; RefreshWnd indexes it by
	/// caveId, so every caveId in mineCaves must be one of the four keys, or the indexer throws.
	/// </summary>
	private Dictionary<MineCaveType, UIButtonGroup> mineWards = new Dictionary<MineCaveType, UIButtonGroup>();
	private UILabelEx mysDesc;
	private UIProgressBarEx mysProgress;
	private UILabelEx mysProgressLbl;
	private GameObject texLock;
	private UILabelEx mysStateLbl;
	private UIButton mysBtn;
	private GameObject tipsGo;
	/// <summary>
	/// Number of dug secret slots, taken from the summary reply or the OnModifySecretMineNum
	/// message.
	/// </summary>
	private int secretNum;
	private UIGrid uiGrid;
	/// <summary>
	/// Five item views under Container_Coins, filled by RefreshWindowTopItems.
	/// </summary>
	private List<ItemGroup> itemGroupList = new List<ItemGroup>();

	#endregion
	#region Logic Function

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();

		mysDesc = uiPrefab.GetChildControl<UILabelEx>("Mysterious/Lbl_1");
		mysProgress = uiPrefab.GetChildControl<UIProgressBarEx>("Mysterious/UIPrg_progress");
		mysProgressLbl = uiPrefab.GetChildControl<UILabelEx>("Mysterious/UIPrg_progress/Lbl_Content");
		texLock = uiPrefab.GetChildControl<Transform>("Mysterious/Texture_Lock").gameObject;
		mysStateLbl = uiPrefab.GetChildControl<UILabelEx>("Mysterious/Lbl_Title");
		tipsGo = uiPrefab.GetChildControl<Transform>("Mysterious/Lbl_Tip").gameObject;
		mysBtn = uiPrefab.GetChildControl<UIButton>("Mysterious");
		EventDelegate.Set(mysBtn.onClick, OpenMineMysWnd);

		// Children 00 to 03 map in order to Ice, Desert, Cave and Hell.
		var panel = uiPrefab.GetChildControl<Transform>("Mine/00/Btn_Enter").gameObject;
		var panelGroup = new UIButtonGroup();
		panelGroup.InitGroup(panel);
		panelGroup.SetGroupValue(this, MineCaveType.Ice);
		mineWards[MineCaveType.Ice] = panelGroup;
		this.subUIPanels.Add(panelGroup.panelLock);

		panel = uiPrefab.GetChildControl<Transform>("Mine/01/Btn_Enter").gameObject;
		panelGroup = new UIButtonGroup();
		panelGroup.InitGroup(panel);
		panelGroup.SetGroupValue(this, MineCaveType.Desert);
		mineWards[MineCaveType.Desert] = panelGroup;
		this.subUIPanels.Add(panelGroup.panelLock);

		panel = uiPrefab.GetChildControl<Transform>("Mine/02/Btn_Enter").gameObject;
		panelGroup = new UIButtonGroup();
		panelGroup.InitGroup(panel);
		panelGroup.SetGroupValue(this, MineCaveType.Cave);
		mineWards[MineCaveType.Cave] = panelGroup;
		this.subUIPanels.Add(panelGroup.panelLock);

		panel = uiPrefab.GetChildControl<Transform>("Mine/03/Btn_Enter").gameObject;
		panelGroup = new UIButtonGroup();
		panelGroup.InitGroup(panel);
		panelGroup.SetGroupValue(this, MineCaveType.Hell);
		mineWards[MineCaveType.Hell] = panelGroup;
		this.subUIPanels.Add(panelGroup.panelLock);

		uiGrid = uiPrefab.GetChildControl<UIGrid>("Container_Coins");
		for (int i = 0; i < 5; i++)
		{
			string path = string.Format("Container_Coins/Group{0}", (i + 1));
			ItemGroup group = new ItemGroup();
			group.InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
			itemGroupList.Add(group);
		}
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		BaseWindowWrapper<PlayerResourceBarWindow>.instance.SwitchWindow(ToggleWindow.MineSelectWindow);

		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 16, S2010_MineCave_QueryCaveList, false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(32, 23, S2017_MineCave_QuerySecretCaveMiniInfo, false);
		// The return handler is added here and removed in OnPreClose.
		EventDelegate.Add(Launch.OnClickReturn, OnReturn);
		WinMsg.RegisterMsg(WinMsgType.OnModifySecretMineNum, OnChangeSecretSlot);

		PluginSingleton<AdventureMineMgr>.Instance.C2010_MineCave_QueryCaveList();
		// Requests the summary for the local player's own secret mine.
		PluginSingleton<AdventureMineMgr>.Instance.C2017_MineCave_QuerySecretCaveMiniInfo(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id);
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 16, S2010_MineCave_QueryCaveList);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(32, 23, S2017_MineCave_QuerySecretCaveMiniInfo);
		EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
		WinMsg.UnregisterMsg(WinMsgType.OnModifySecretMineNum, OnChangeSecretSlot);
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		// Draws the caves from what mineCaves already holds; the reply to the query sent in
		// OnPreOpen redraws them again.
		RefreshWnd();
		RefreshWindowTopItems();
		PluginSingleton<UnlockFunctionMgr>.Instance.FinishUnlock(UnlockType.Mine);
		WinMsg.SendMsg(WinMsgType.OnUnlockHintCheck, UnlockType.Unlock_MineCaveSlot.ToString());
	}

	protected override void OnClose()
	{
		base.OnClose();
		// On close, every button is relocked and its effect stopped, so each one stays locked
		// until RefreshWnd runs again.
		foreach (var pair in mineWards)
		{
			pair.Value.SetState(false);
			pair.Value.StopEffect();
		}
	}

	private void OnChangeSecretSlot(object[] obj)
	{
		// The count sent by MineMysteriousWindow after a slot opens.
		secretNum = (int)obj[0];
		RefreshSecretMine();
	}

	private void OpenMineMysWnd()
	{
		// While the secret mine is closed, the tip tween replays instead of the window opening.
		if (!PluginSingleton<AdventureMineMgr>.Instance.secretMineIsOpen)
		{
			tipsGo.SetActive(true);
			tipsGo.ResetTween(true);
			tipsGo.BeginTween(true, true);
			return;
		}
		BaseWindowWrapper<MineMysteriousWindow>.instance.OpenMineMysteryWindow(PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id);
	}

	private void RefreshWindowTopItems()
	{
		var _rewardDic = new Dictionary<int, RewardStruct>();
		string _itemListRefId = string.Format("MineDiggerItemList");
		// The config value is a ';'-separated list of item ids, and empty entries are dropped.
		var itemUIDList = RefGeneral.GetStringValue(_itemListRefId, string.Empty).Split(new char[] { ';' },
			System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < itemUIDList.Length; i++)
		{
			int uniformItemId;
			// Unparsable ids, unknown items and duplicate ids are skipped.
			if (!int.TryParse(itemUIDList[i], out uniformItemId))
				continue;
			var uniformItem = RefUniformItem.GetRef(uniformItemId);
			if (uniformItem == null)
				continue;


			if (_rewardDic.ContainsKey(uniformItemId))
				continue;

			// Each entry pairs the item with the player's current count of it.
			_rewardDic.Add(uniformItemId, new RewardStruct(uniformItem, PluginSingleton<ItemMgr>.Instance.GetItemCount(uniformItem.ItemID)));
		}
		
		List<RewardStruct> rewards = new List<RewardStruct>(_rewardDic.Values);
		for (int i = 0; i < rewards.Count; i++)
		{
			// Items beyond the five views are not shown.
			if (i >= itemGroupList.Count)
				break;

			itemGroupList[i].parent.SetActive(true);
			itemGroupList[i].SetGroupValue(rewards[i], false);
		}

		// Hides the views left over when fewer than five items are listed; for example, 3 items
		// hide views 3 and 4.
		for (int i = rewards.Count; i < itemGroupList.Count; i++)
		{
			itemGroupList[i].parent.SetActive(false);
		}

		// Asks the grid to lay out the visible views again.
		uiGrid.repositionNow = true;
	}

	private void RefreshWnd()
	{
		foreach (var caveDic in PluginSingleton<AdventureMineMgr>.Instance.mineCaves)
		{
			mineWards[caveDic.caveId].SetState(caveDic.isOpen);
			// The lock state and the effect both follow the same isOpen flag.
			mineWards[caveDic.caveId].PlayerEffect(caveDic.isOpen);
		}
	}

	private void RefreshSecretMine()
	{
		MineSlotState mineState = MineSlotState.NULL;
		// The state is NULL while the secret mine is closed, Mined when secretNum equals
		// secretMineMaxNum (for example 9 of 9), and Normal otherwise.
		if (PluginSingleton<AdventureMineMgr>.Instance.secretMineIsOpen)
		{
			if (secretNum == PluginSingleton<AdventureMineMgr>.Instance.secretMineMaxNum)
				mineState = MineSlotState.Mined;
			else
				mineState = MineSlotState.Normal;
		}
		else
			mineState = MineSlotState.NULL;

		// The lock is shown and the progress hidden by default, and only the Normal state reverses
		// this.
		texLock.SetActive(true);
		mysProgress.gameObject.SetActive(false);

		switch (mineState)
		{
			case MineSlotState.NULL:
				mysDesc.text = GameMessage.GetLang("SecretMineTip");
				mysStateLbl.text = GameMessage.GetLang("SecretMineLock");
				break;
			case MineSlotState.Normal:
				mysDesc.text = GameMessage.GetLang("SecretMineRewardTip", PluginSingleton<AdventureMineMgr>.Instance.canExploreTimes);
				mysStateLbl.text = GameMessage.GetLang("SecretMineOpen");
				// The label reads as count over maximum, for example 3/9.
				mysProgressLbl.text = secretNum + "/" + PluginSingleton<AdventureMineMgr>.Instance.secretMineMaxNum;
				// For example 3 digs out of a maximum of 9 gives 0.33. A maximum of zero only
				// arises in the Mined branch, so this division is not reached then.
				mysProgress.value = (float)secretNum / (float)PluginSingleton<AdventureMineMgr>.Instance.secretMineMaxNum;
				mysProgress.gameObject.SetActive(true);
				texLock.SetActive(false);
				break;
			case MineSlotState.Mined:
				mysDesc.text = GameMessage.GetLang("SecretMineCloseTip");
				mysStateLbl.text = GameMessage.GetLang("SecretMineClose");
				break;
		}
	}

	#endregion
	#region Net Message Handle
	/// <summary>
	/// 探索信息
	/// </summary>
	private void S2010_MineCave_QueryCaveList(CrystalNetClient.NetworkPacket _packet)
	{
		// The packet is not read; RefreshWnd uses mineCaves from AdventureMineMgr.
		RefreshWnd();
	}

	/// <summary>
	/// 秘密岛探索信息
	/// </summary>
	private void S2017_MineCave_QuerySecretCaveMiniInfo(CrystalNetClient.NetworkPacket _packet)
	{
		c2g.S_MineCave_QuerySecretCaveMiniInfo.data roPacket = _packet.GetPacketData<c2g.S_MineCave_QuerySecretCaveMiniInfo.data>();
		if (roPacket.result == core.ProtoEnum.GeneralErrorResult.SUCCESS)
		{
			// The dug count comes from the manager, not from the packet.
			secretNum = PluginSingleton<AdventureMineMgr>.Instance.secretMineDigNum;
			RefreshSecretMine();
		}
	}
	#endregion
}
