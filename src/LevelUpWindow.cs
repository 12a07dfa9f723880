/*
 * Shows a team level-up summary with old and new level, experience, energy and reserve, plus two
 * panels of unlocked functions. OpenLevelChangeWindow reads upgradeData from PlayerInforMgr, opens
 * the window, fills the labels from the RefTeamexp rows of both levels, and gathers the functions
 * of the next level that unlocks any. It then reports the new level to the third-party platform
 * and may ask for an app store review or open the share reward window. The share button is shown
 * on open and hidden on close; it captures a screenshot and passes a share string to the SDK.
 */
using c2g;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelUpWindow : BaseWindowWrapper<LevelUpWindow>
{
	/// <summary>
	/// One panel with up to three function buttons; InitGroup binds Btn_Function1 to Btn_Function3
	/// by path, and SetGroupValue fills them.
	/// </summary>
	public class UnlockView : UIGroup
	{
		public UILabelEx unlock;

		public UILabelEx willUnlock;

		public UIGrid unlockGrid;

		/// <summary>
		/// The three arrays match the three buttons; unlockIcon.Length drives the binding loop.
		/// </summary>
		public UIEventTrigger[] unlockGo = new UIEventTrigger[3];

		public UISprite[] unlockIcon = new UISprite[3];

		public UILabelEx[] unlockName = new UILabelEx[3];

		public override void InitGroup(GameObject _parent)
		{
			base.InitGroup(_parent);
			unlock = _parent.GetChildControl<UILabelEx>("Lbl_UnLock");
			willUnlock = _parent.GetChildControl<UILabelEx>("Lbl_New");
			unlockGrid = _parent.GetChildControl<UIGrid>("List");
			for (int i = 0; i < unlockIcon.Length; i++)
			{
				string childPath = $"List/Btn_Function{i + 1}";
				unlockGo[i] = NGUITools.AddMissingComponent<UIEventTrigger>(_parent.GetChildControl<Transform>(childPath));
				unlockIcon[i] = unlockGo[i].gameObject.GetChildControl<UISprite>("Spt_Icon");
				unlockName[i] = unlockGo[i].gameObject.GetChildControl<UILabelEx>("Lbl_Content");
			}
		}

		public void SetGroupValue(List<RefUnlockFunction> _unlickList, bool _isOpen)
		{
			// An empty list hides the whole panel and leaves the buttons untouched.
			parent.SetActive(_unlickList.Count > 0);
			if (_unlickList.Count <= 0)
			{
				return;
			}
			// At most three entries are shown: with 5 entries only the first 3 appear, and with 2
			// entries the loop below hides the third button.
			int num = Mathf.Min(unlockGo.Length, _unlickList.Count);
			unlock.gameObject.SetActive(_isOpen);
			willUnlock.gameObject.SetActive(!_isOpen);
			// The level comes from the first entry; the upcoming list built by
			// OpenLevelChangeWindow holds entries of one level only.
			willUnlock.text = GameMessage.GetLang("$WillOpenTip", _unlickList[0].UnlockLevel);
			for (int i = 0; i < num; i++)
			{
				// A local copy, so each click closure keeps its own index and not the final loop
				// value.
				int index = i;
				unlockGo[index].gameObject.SetActive(true);
				if (_isOpen)
				{
					// Functions already opened send the player back to the main window; upcoming
					// ones call ChcekConsumeLevel with their unlock level instead.
					EventDelegate.Set(unlockGo[index].onClick, BaseWindowWrapper<LevelUpWindow>.instance.ReturnMainWindow);
				}
				else
				{
					EventDelegate.Set(unlockGo[index].onClick, delegate
					{
						PluginSingleton<PlayerInforMgr>.Instance.ChcekConsumeLevel(_unlickList[index].UnlockLevel, true);
					});
				}
				RefIcon.SetSprite(unlockIcon[index], _unlickList[index].UnlockIcon);
				unlockName[i].text = GameMessage.GetLang(_unlickList[index].UnlockName);
			}
			for (int j = num; j < unlockGo.Length; j++)
			{
				unlockGo[j].gameObject.SetActive(false);
			}
			unlockGrid.repositionNow = true;
		}
	}

	private UILabelEx oldLevel;

	private UILabelEx nowLevel;

	private UILabelEx oldExp;

	private UILabelEx nowExp;

	private UILabelEx oldEnergy;

	private UILabelEx nowEnergy;

	private UILabelEx oldReserve;

	private UILabelEx nowReserve;

	private UIButton btShare;

	/// <summary>
	/// Two panels; OpenLevelChangeWindow decides which one shows the opened functions and which the
	/// upcoming ones.
	/// </summary>
	private UnlockView[] unlockView = new UnlockView[2];

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		oldLevel = uiPrefab.GetChildControl<UILabelEx>("Lbl_Level");
		nowLevel = uiPrefab.GetChildControl<UILabelEx>("Lbl_LevelNext");
		oldExp = uiPrefab.GetChildControl<UILabelEx>("Lbl_Exp");
		nowExp = uiPrefab.GetChildControl<UILabelEx>("Lbl_ExpNext");
		oldEnergy = uiPrefab.GetChildControl<UILabelEx>("Lbl_Energy");
		nowEnergy = uiPrefab.GetChildControl<UILabelEx>("Lbl_EnergyNext");
		oldReserve = uiPrefab.GetChildControl<UILabelEx>("Lbl_Reserve");
		nowReserve = uiPrefab.GetChildControl<UILabelEx>("Lbl_ReserveNext");
		for (int i = 0; i < unlockView.Length; i++)
		{
			unlockView[i] = new UnlockView();
			unlockView[i].InitGroup(uiPrefab.GetChildControl<Transform>("Function/Function" + (i + 1)).gameObject);
		}
		btShare = uiPrefab.GetChildControl<UIButton>("Btn_Share");
		EventDelegate.Add(btShare.onClick, ShareToFacebook);
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		uiPrefab.BeginTween(true, false);
		// Cleared on open; OpenLevelChangeWindow reads it before opening, for the share reward.
		PluginSingleton<PlayerInforMgr>.Instance.levelChange = false;
		if (PluginSingleton<VersionMgr>.Instance.ruFaceBook)
		{
			btShare.gameObject.SetActive(true);
		}
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		btShare.gameObject.SetActive(false);
	}

	private void ReturnMainWindow()
	{
		// Drops the close callbacks that OpenLevelChangeWindow registered before leaving for the
		// main window.
		OnCloseCallBack.Clear();
		// In a dungeon the main window opens through the QuitPlayVideo message callback; otherwise
		// it is opened if closed, or its effect view is refreshed and this window closes.
		if (Singleton<StageMgr>.Instance.GameScene == GameStage.Dungeon)
		{
			Send.SendMsg(SendType.QuitPlayVideo, new Action(DefaultOpen.OpenMainWindow));
		}
		else if (!BaseWindowWrapper<MainWindow>.instance.hasOpen)
		{
			DefaultOpen.OpenMainWindow();
		}
		else if (BaseWindowWrapper<MainWindow>.instance.hasOpen)
		{
			BaseWindowWrapper<MainWindow>.instance.CheckEffectView();
			DoClose();
		}
	}

	public void OpenLevelChangeWindow(EventDelegate.Callback _closeCall)
	{
		// upgradeData carries the old and new level, experience and activity shown below.
		S_TeamLevelChange.data upgradeData = PluginSingleton<PlayerInforMgr>.Instance.upgradeData;
		bool levelChange = PluginSingleton<PlayerInforMgr>.Instance.levelChange;
		DoOpen();
		// The caller's callback is added as one-shot, so it runs on the next close only.
		EventDelegate.Add(OnCloseCallBack, _closeCall, true);
		uiPrefab.ResetTween(false);
		RefTeamexp refTeamexp = RefTeamexp.GetRefTeamexp(upgradeData.oldLvl);
		RefTeamexp refTeamexp2 = RefTeamexp.GetRefTeamexp(upgradeData.lvl);
		oldLevel.text = refTeamexp.Level.ToString();
		nowLevel.text = refTeamexp2.Level.ToString();
		oldExp.text = $"{upgradeData.oldExp}/{refTeamexp.UpExp}";
		nowExp.text = $"{upgradeData.exp}/{refTeamexp2.UpExp}";
		oldEnergy.text = $"{upgradeData.OldActivity}/{refTeamexp.MaxEnergy}";
		nowEnergy.text = $"{upgradeData.activity}/{refTeamexp2.MaxEnergy}";
		oldReserve.SetText(PlayerInforMgr.GetTotalLittleFriend(upgradeData.oldLvl));
		nowReserve.SetText(PlayerInforMgr.GetTotalLittleFriend(upgradeData.lvl));
		List<RefUnlockFunction> levelUpUnlock = PluginSingleton<UnlockFunctionMgr>.Instance.levelUpUnlock;
		List<RefUnlockFunction> list = new List<RefUnlockFunction>();
		// Scans the levels above the current team level up to HeroMaxLevel and stops at the first
		// level with any eligible function, skipping five excluded unlock types. For example, at
		// team level 12 with nothing at 13 and two at 14, list holds those two.
		for (int i = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel + 1; i <= PluginSingleton<GeneralDefine>.Instance.HeroMaxLevel; i++)
		{
			foreach (RefUnlockFunction value2 in RefUnlockFunction.unlockFunction.Values)
			{
				if (value2.NeedFunction && value2.UnlockLevel == i && value2.UnlockType != UnlockType.FREECHANGE_SKILL && value2.UnlockType != UnlockType.SKILLLEVELUP1 && value2.UnlockType != UnlockType.VITALITY && value2.UnlockType != UnlockType.FRIENDSHIP && value2.UnlockType != UnlockType.HIRESYSTEMGOLD)
				{
					list.Add(value2);
				}
			}
			if (list.Count > 0)
			{
				break;
			}
		}
		// If functions opened now, panel 0 shows them and panel 1 the upcoming ones; otherwise
		// panel 0 shows the upcoming list and panel 1 gets the empty list, which hides it.
		if (levelUpUnlock.Count > 0)
		{
			if (BaseWindowWrapper<MainWindow>.instance.hasOpen)
			{
				// A one-shot close callback that refreshes the main window's effect view, when it
				// is open.
				EventDelegate.Add(OnCloseCallBack, BaseWindowWrapper<MainWindow>.instance.CheckEffectView, true);
			}
			unlockView[0].SetGroupValue(levelUpUnlock, true);
			unlockView[1].SetGroupValue(list, false);
		}
		else
		{
			unlockView[0].SetGroupValue(list, false);
			unlockView[1].SetGroupValue(levelUpUnlock, true);
		}
		PluginSingleton<ThirdPlatformMgr>.Instance.processUserLevelUp(upgradeData.lvl);
		// Semicolon-separated record: a leading 9, then user ID, selected server, server name,
		// player id, player name and new level.
		string message = $"9;{Singleton<Account_ThirdPlatform>.Instance.UserID};{Singleton<LoginMgr>.Instance.selectServer};{Singleton<LoginMgr>.Instance.serverName};{PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id};{PluginSingleton<PlayerInforMgr>.Instance.playerInfo.name};{upgradeData.lvl}";
		PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface(message);
		// The review prompt needs both the version flag and a new level of at least 10.
		if (PluginSingleton<VersionMgr>.Instance.tipsWriteComment && upgradeData.lvl >= 10)
		{
			BaseWindowWrapper<MainWindow>.instance.SendShowAppStoreWnd();
		}
		// Share reward opens only on every fifth level, e.g. 5, 10, 15, and only when levelChange
		// was set as the window opened (OnOpen clears it).
		if (PluginSingleton<VersionMgr>.Instance.enFaceBook && upgradeData.lvl % 5 == 0 && levelChange)
		{
			BaseWindowWrapper<ShareRewardWindow>.instance.isLevelUp = true;
			BaseWindowWrapper<ShareRewardWindow>.instance.DoOpen();
		}
	}

	private void ShareToFacebook()
	{
		// Starts the coroutine that captures picture0001.png, the file that the path in the share
		// string points to.
		CoDelegator.Coroutine(EnFaceBookShare());
		// Fields joined by "@launchShare@": the "19_" prefix with the localized subject, the
		// level-up body, then the screenshot path under persistentDataPath.
		string text = "19_" + GameMessage.GetLang("RUshare_subject") + "@launchShare@" + GameMessage.GetLang("RUshare_body_lvUp") + "@launchShare@" + Application.persistentDataPath + "/picture0001.png@launchShare@";
		Debug.Log(text);
		PluginSingleton<ThirdPlatformMgr>.Instance.getSDKConfig(text);
	}

	private IEnumerator EnFaceBookShare()
	{
		Application.CaptureScreenshot("picture0001.png");
		yield return 0;
	}
}
