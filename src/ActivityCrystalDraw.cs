/*
 * Runs a prize-wheel panel inside an activity window, with eight reward slots, a shared prize-pool
 * counter, a scrolling feed of recent winners, and buttons for a single draw and a ten-draw.
 * OnInitUIControlLogic binds the widgets once. OnPreOpen registers the network handlers, the
 * per-frame callbacks and a polling timer, and OnPreClose removes them again. A draw click checks
 * for free draws or enough crystals and sends a request. CrystalDrawResult then picks an animation
 * chain: the pool-full effects, the ten-draw effect, or the spinning wheel (BeginRotate, DrawRun,
 * TickAndCheck). Every chain ends in DrawResult, which shows the stored rewards and asks the
 * server for fresh state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using core;
using c2g;
using CrystalNetClient;


public class ActivityCrystalDraw : ActivitySubWindow
{
	private UILabelEx time;
	/// <summary>
	/// One view per "RewardN" child. DrawRun lights these by drawStep % 8, so the array length has
	/// to match that wheel size.
	/// </summary>
	private DrawItemGroup[] drawItemView = new DrawItemGroup[8];
	//宝箱奖池
	private GameObject pondGo;
	private UILabelEx pondCount;
	/// <summary>
	/// The pool value last shown. RefreshCrystalDraw keeps it so the counter can animate from the
	/// old value to the new one.
	/// </summary>
	private int pond = 0;
	//最后中奖的人名
	private UILabelEx lastWinner;
	private UIWrapContent broadcast;
	private UIScrollView scorllNews;
	private UIButton changeTen;
	private UIToggle toggleTen;

	//抽取按钮
	private UIButton once, tenTimes;
	//抽取按钮的价钱
	private UILabelEx oncePrice, tenPrice;
	private UILabelEx freeTimes;
	private UIButton btnRule;

	//控制奖品轮盘变量
	private int drawStep = 1;
	/// <summary>
	/// The grid number the wheel must land on. drawStep counts highlighted steps and is set back to
	/// this value when a spin ends, so the next spin starts where the last one stopped.
	/// </summary>
	private int stopPosition = 1;
	/// <summary>
	/// Delay multiplier for the wheel. Each step waits 0.05 × easeSpeed seconds, so 10 gives 0.5 s
	/// per step, and a larger value means a slower wheel.
	/// </summary>
	private float easeSpeed = 10f;
	/// <summary>
	/// Rewards from the latest successful draw. CrystalDrawResult stores them and DrawResult shows
	/// them once the animation ends.
	/// </summary>
	private List<RewardStruct> drawReward = new List<RewardStruct>();

	protected override void OnInitUIControlLogic ()
	{
		base.OnInitUIControlLogic ();

		time = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
		pondGo = uiPrefab.GetChildControl<Transform>("Spt_JCBG").gameObject;
		pondCount = uiPrefab.GetChildControl<UILabelEx>("Lbl_Crystal");
		pond = 0;
		pondCount.text = "0";
		lastWinner = uiPrefab.GetChildControl<UILabelEx>("Lbl_Name");

		broadcast = uiPrefab.GetChildControl<UIWrapContent>("UISv_Live/Panel/UIGrid");
		// The wrap content calls UpdateBillboard to fill each recycled row by its index.
		broadcast.updateItem = UpdateBillboard;
		scorllNews = uiPrefab.GetChildControl<UIScrollView>("UISv_Live/Panel");

		changeTen = uiPrefab.GetChildControl<UIButton>("Tge_High");
		EventDelegate.Add(changeTen.onClick, delegate() 
		                {
			UINormalEffect.BeginEffect(this, "UI_Treasure_1", once.gameObject, 0, 0);
		});
		// The same "Tge_High" child is read both as a button and as a toggle. A change of the
		// toggle re-runs CheckCrystalEnough, so the button glow follows the chosen mode.
		toggleTen = uiPrefab.GetChildControl<UIToggle>("Tge_High");
		EventDelegate.Add(toggleTen.onChange, CheckCrystalEnough);

		once = uiPrefab.GetChildControl<UIButton>("Btn_Go");
		tenTimes = uiPrefab.GetChildControl<UIButton>("Btn_GoTen");
		EventDelegate.Add(once.onClick, DrawOnce);
		EventDelegate.Add(tenTimes.onClick, DrawTenTimes);

		oncePrice = uiPrefab.GetChildControl<UILabelEx>("Btn_Go/Lbl_Cost");
		tenPrice = uiPrefab.GetChildControl<UILabelEx>("Btn_GoTen/Lbl_Cost");

		freeTimes = uiPrefab.GetChildControl<UILabelEx>("Btn_Go/Lbl_Free");

		// Slot i binds to "Texture_Bg/Panel/Reward{i+1}", so index 0 maps to Reward1.
		for (int i = 0; i < drawItemView.Length; ++i) {
			drawItemView [i] = new DrawItemGroup ();
			string path = string.Format ("Texture_Bg/Panel/Reward{0}", i + 1);
			drawItemView [i].InitGroup (uiPrefab.GetChildControl<Transform> (path).gameObject);
		}

		// rewardPanel is also the anchor for the pool-full and ten-draw effects.
		rewardPanel = uiPrefab.GetChildControl<UIPanel> ("Texture_Bg/Panel");
		subUIPanels.Add (uiPrefab.GetChildControl<UIPanel> ("UISv_Live/Panel"));
		subUIPanels.Add (rewardPanel);

		btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
		// Set replaces any handlers already on the click list, where Add would stack another one.
		EventDelegate.Set(btnRule.onClick, OnRuleClick);
	}

	private void OnRuleClick()
	{
		BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.Divination);
	}

	protected override void OnPreOpen ()
	{
		base.OnPreOpen ();
		// Part-info messages and pool broadcasts share RefreshCrystalDraw. OnPreClose must
		// unregister the same three codes.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler ((int)MessageCateory.Activity, (int)g2c.ActivityCode.CrystalDrawPartInfo, RefreshCrystalDraw);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler ((int)MessageCateory.Activity, (int)g2c.ActivityCode.CrystalDrawResult, CrystalDrawResult);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler ((int)MessageCateory.Activity, (int)g2c.ActivityCode.CrystalDrawPondBOSS, RefreshCrystalDraw);

		WinMsg.RegisterMsg (WinMsgType.CrystalUpdate, OnUpdateItem);

		// These run every frame while the window is open: the news feed scrolls and the countdown
		// updates.
		EventDelegate.Add (WindowManager.Instance.onUpdate, MoveScrollNews);
		EventDelegate.Add (WindowManager.Instance.onUpdate, RefreshTime);


		//如果打开面板时检测到活动时间，就主动请求活动信息刷新
		if (PluginSingleton<ActivityMgr>.Instance.CheckHasActivityTODO(eActivityType.ActivateDraw)) {
			PluginSingleton<ActivityMgr>.Instance.Send_OpenActivityPanel((int)eCrystalDraw.FirstOpen);
		}
		//无论是否有活动，都刷新数据.（宝箱池60要求）
		PluginSingleton<ActivityMgr>.Instance.Send_C0aac_CrystalDrawPartInfo();
		// After the immediate request, the same request repeats every 120 seconds. OnPreClose
		// stops it by this timer name.
		TimerCallBack.StartTimer("CrystalDrawPartInfo", 120f, true, true, 
		                         PluginSingleton<ActivityMgr>.Instance.Send_C0aac_CrystalDrawPartInfo);
	}

	protected override void OnPreClose ()
	{
		base.OnPreClose ();
		TimerCallBack.StopTimer("CrystalDrawPartInfo");
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler ((int)MessageCateory.Activity, (int)g2c.ActivityCode.CrystalDrawPartInfo, RefreshCrystalDraw);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler ((int)MessageCateory.Activity, (int)g2c.ActivityCode.CrystalDrawResult, CrystalDrawResult);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler ((int)MessageCateory.Activity, (int)g2c.ActivityCode.CrystalDrawPondBOSS, RefreshCrystalDraw);

		WinMsg.UnregisterMsg (WinMsgType.CrystalUpdate, OnUpdateItem);

		EventDelegate.Remove (WindowManager.Instance.onUpdate, MoveScrollNews);
		EventDelegate.Remove (WindowManager.Instance.onUpdate, RefreshTime);
	}

	protected override void Refresh ()
	{
		base.Refresh ();

		// BeginRotate and CrystalDrawResult disable these buttons, and DrawResult enables them
		// again.
		once.isEnabled = true;
		tenTimes.isEnabled = true;

		CrystalDrawInfo drawInfo = PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo;

		pondCount.text = drawInfo.pond.ToString();
		// The pool label is shown only when the version flag opens the pool.
		pondCount.gameObject.SetActive(PluginSingleton<VersionMgr>.Instance.crystalDrawPondOpen);
		lastWinner.text = drawInfo.lastWinner;

		// While free draws remain, the single-draw button shows the free count instead of the
		// price.
		oncePrice.gameObject.SetActive(drawInfo.freeDrawNum<=0);
		freeTimes.gameObject.SetActive(drawInfo.freeDrawNum>0);
		freeTimes.text = drawInfo.freeDrawNum.ToString();
		if(PluginSingleton<VersionMgr>.Instance.ruPlural)
		{
			// In Russian-plural mode, the count is followed by the word form GetRuLang picks for
			// that number.
			freeTimes.text = drawInfo.freeDrawNum + " " + GameMessage.GetRuLang(drawInfo.freeDrawNum, GameMessage.GetLang("Times_Ru1"), GameMessage.GetLang("Times_Ru2"), GameMessage.GetLang("Times_Ru5"));
		}

		DrawItemInfo chestItem;
		// The server's item list is indexed into drawItemView with the same i, so it needs at most
		// eight entries.
		for (int i = 0, max = drawInfo.drawItemList.Count; i < max; ++i) {
			chestItem = drawInfo.drawItemList[i];
			drawItemView[i].SetGroupValue(chestItem.reward, false);
			// The grid number stored per slot lets GetDrawResultGrid map server grid numbers back
			// to slots.
			drawItemView[i].SetDrawGrid(chestItem.grid);
			drawItemView[i].UseItemTips(UIWidget.Pivot.Left);
			drawItemView[i].SetRareEffect(this);
		}

		// OnUpdateItem ignores its argument, so null is enough to refresh the prices and the
		// button glow.
		OnUpdateItem (null);
	}

	private void RefreshTime()
	{
		time.text = TimeUtil.GetActivityTime (PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo.endTime);
	}
	
	private void MoveScrollNews()
	{
		// Scrolls 50 units per second whatever the frame rate.
		scorllNews.MoveRelative (new Vector3 (0, 50.0f * RealTime.deltaTime, 0));
	}

	private void UpdateBillboard(GameObject go, int index)
	{
		List<CrystalDrawAwarded.data> noticeList = PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo.awardedList;
		int max = noticeList.Count;
		// Rows past the end of the winner list are blanked. notice.gridNo is used as an index into
		// drawItemList.
		if (max > index) {
			CrystalDrawAwarded.data notice = noticeList[index];
			CrystalDrawInfo drawInfo = PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo;
			DrawItemInfo item = drawInfo.drawItemList[notice.gridNo];
			go.GetComponent<UILabelEx> ().text = GameMessage.GetLang ("CrystalDrawAwarded", 
			                                                          notice.name.FormatColorString ("[00FF00]"),
			                                                          item.reward.itemName.FormatColorString (PluginSingleton<GeneralDefine>.Instance.GetQualityColorString (item.reward.quality)));
		} else {
			go.GetComponent<UILabelEx> ().text = string.Empty;
		}
	}

	private void DrawOnce()
	{
		// A free draw skips the crystal check. Both branches send the same single-draw request.
		if(PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo.freeDrawNum>0) {
			PluginSingleton<ActivityMgr>.Instance.Send_C0cab_CrystalDraw(false);
		}else if(PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Crystal, PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo.onceCrystalConsume, true)) {
			PluginSingleton<ActivityMgr>.Instance.Send_C0cab_CrystalDraw(false);
		}
	}

	private void DrawTenTimes()
	{
		if(PluginSingleton<PlayerInforMgr>.Instance.CheckCurrency(PrizeType.Crystal, PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo.tenCrystalConsume, true)) {
			PluginSingleton<ActivityMgr>.Instance.Send_C0cab_CrystalDraw (true);
		}
	}

	private void BeginRotate()
	{
		// Resets to the configured start speed. The screen stays shaded until DrawResult turns the
		// shade off.
		easeSpeed = PluginSingleton<GeneralDefine>.Instance.BeginRotateSpeed;
		this.once.isEnabled = false;
		this.tenTimes.isEnabled = false;
		UIEffectControl.Instance.ShadeNGUI (true);
		uiWindow.StartCoroutine (DrawRun ());
	}

	private IEnumerator DrawRun ()
	{
		// Each pass waits, then lights array index drawStep % 8. TickAndCheck advances drawStep
		// and says when to stop.
		do {
			yield return new WaitForSeconds (0.05f * easeSpeed);
			int index = drawStep % 8;
			drawItemView [index].toggleView.value = true;
		} while (!TickAndCheck ());
		yield return new WaitForSeconds (0.05f * easeSpeed);
		DrawResult ();
	}
	
	private bool TickAndCheck ()
	{
		// Example with RotateCount 3, SlowCount 2 and stopPosition 5. Steps below 21 shorten the
		// delay down to FastestRotateSpeed, and steps 21–28 lengthen it up to SlowestRotateSpeed.
		// At 29 (29 % 8 = 5) the spin ends and drawStep is reset to 5.
		if (this.drawStep >= PluginSingleton<GeneralDefine>.Instance.RotateCount * 8 + this.stopPosition) {
			this.drawStep = this.stopPosition;
			return true;
		} else if (this.drawStep >= PluginSingleton<GeneralDefine>.Instance.SlowCount * 8 + this.stopPosition) {
			this.easeSpeed += PluginSingleton<GeneralDefine>.Instance.SpeedUpSpeed;
			if (this.easeSpeed >= PluginSingleton<GeneralDefine>.Instance.SlowestRotateSpeed) {
				this.easeSpeed = PluginSingleton<GeneralDefine>.Instance.SlowestRotateSpeed;
			}
		} else {
			this.easeSpeed -= PluginSingleton<GeneralDefine>.Instance.SlowDownSpeed;
			if (this.easeSpeed <= PluginSingleton<GeneralDefine>.Instance.FastestRotateSpeed) {
				this.easeSpeed = PluginSingleton<GeneralDefine>.Instance.FastestRotateSpeed;
			}
		}
		this.drawStep++;
		return false;
	}

	private void DrawResult()
	{
		// Ends every animation chain. It lifts the shade, shows the rewards, requests fresh state
		// and redoes the glow check.
		UIEffectControl.Instance.ShadeNGUI (false);
		once.isEnabled = true;
		tenTimes.isEnabled = true;
		
		//显示抽卡结果
		BaseWindowWrapper<GetRewardWindow>.Open ();
		BaseWindowWrapper<GetRewardWindow>.instance.SetData (drawReward);
		
		PluginSingleton<ActivityMgr>.Instance.Send_C0aac_CrystalDrawPartInfo();
		CheckCrystalEnough ();
	}

	/// <summary>
	/// 抽满宝箱奖池的特效
	/// </summary>
	private void FullPondEffectFirst()
	{
		// The chain runs First, then Middle, then End, then DrawResult. Each step is attached to
		// the OnFinished of the previous effect.
		UIEffectControl.Instance.ShadeNGUI (true);
		UINormalEffect effect = UINormalEffect.BeginEffect (this, "UI_Treasure_3", rewardPanel.gameObject , 0 , 1);
		EventDelegate.Add (effect.OnFinished, FullPondEffectMiddle);
	}
	
	private void FullPondEffectMiddle()
	{
		// Finds the slot whose grid equals stopPosition and flies an effect from its parent to the
		// pool in 0.25 s.
		GameObject start = GetDrawResultGrid (stopPosition).parent;
		Vector3[] path = new Vector3[]{ start.transform.position , pondGo.transform.position};
		UIPathEffect effect = UIPathEffect.BeginEffect (this, "UI_Treasure_4", start, iTween.Hash ("path", path, "time", 0.25f));
		EventDelegate.Add (effect.OnFinished, FullPondEffectEnd);
	}
	
	private void FullPondEffectEnd()
	{
		UINormalEffect effect = UINormalEffect.BeginEffect (this, "UI_Treasure_5", pondGo , 0 , 1);
		EventDelegate.Add (effect.OnFinished, DrawResult);
	}

	private DrawItemGroup GetDrawResultGrid(int _grid)
	{
		// Returns the first slot with a matching grid number, or null if none matches.
		for (int i = 0; i < drawItemView.Length; ++i) {
			if(drawItemView[i].drawGrid == _grid) return drawItemView[i];
		}

		return null;
	}

	private void CheckCrystalEnough()
	{
		CrystalDrawInfo _info = PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo;
		bool ret = false;
		// Ten-draw mode needs the ten-draw cost. Single mode is enough with a free draw or the
		// single cost.
		if (toggleTen.value) {
			ret = PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeCrystal (_info.tenCrystalConsume);
		} else {
			ret = (_info.freeDrawNum > 0 || PluginSingleton<PlayerInforMgr>.Instance.CheckConsumeCrystal (_info.onceCrystalConsume));
		}

		// When the draw is affordable, the single-draw button glows, with its rotation reset to
		// zero. Otherwise the glow is stopped.
		if (ret) {
			UIWidgetEffect effect = UIWidgetEffect.BeginEffect(this, "UI_Universalbutton_3", once.gameObject);
			effect.transform.eulerAngles = Vector3.zero;
		}
		else UIWidgetEffect.StopEffect (once.gameObject);
	}

	private void OnUpdateItem(object[] _objs)
	{
		CrystalDrawInfo _info = PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo;
		oncePrice.text = _info.onceCrystalConsume.ToString ();
		// A price turns red when the player's crystals fall below it.
		oncePrice.color = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= _info.onceCrystalConsume ? Color.white : Color.red;
		tenPrice.text = _info.tenCrystalConsume.ToString ();
		tenPrice.color = PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= _info.tenCrystalConsume ? Color.white : Color.red;
		CheckCrystalEnough ();
	}

	/// <summary>
	/// 更新宝箱池的担保次数（广播）
	/// </summary>
	/// <param name="_msg"></param>
	private void RefreshCrystalDraw(NetworkPacket _msg)
	{
		CrystalDrawInfo _info = PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo;

		int oldPond = this.pond;
		int newPond = _info.pond;
		this.pond = newPond;
		// Animates the label from the previous pool value to the new one.
		UIGrowthValue.Begin (pondCount, oldPond, newPond);
		lastWinner.text = _info.lastWinner;


		oncePrice.gameObject.SetActive(_info.freeDrawNum<=0);
		freeTimes.gameObject.SetActive(_info.freeDrawNum>0);
		freeTimes.text = _info.freeDrawNum.ToString();
		if(PluginSingleton<VersionMgr>.Instance.ruPlural)
		{
			freeTimes.text = _info.freeDrawNum + " " + GameMessage.GetRuLang(_info.freeDrawNum, GameMessage.GetLang("Times_Ru1"), GameMessage.GetLang("Times_Ru2"), GameMessage.GetLang("Times_Ru5"));
		}
	}

	private void CrystalDrawResult(NetworkPacket _msg)
	{
		S_CrystalDraw.data res = _msg.GetPacketData<S_CrystalDraw.data> ();
		if (res.ret == core.ProtoEnum.GeneralErrorResult.GeneralOK) {
			// Buttons stay disabled until the chosen animation chain reaches DrawResult.
			once.isEnabled = false;
			tenTimes.isEnabled = false;

			CrystalDrawInfo _info = PluginSingleton<ActivityMgr>.Instance.crystalDrawInfo;
			int gainReward = _info.GetFullPondGrid();
			// If the returned grids include the pool-full grid, the pool chain plays and lands on
			// that grid.
			bool rewardReturn = res.gridNos.Contains(gainReward);

			if (rewardReturn) 
			{
				stopPosition = gainReward;
				FullPondEffectFirst();
			} 
			else 
			{
				// Otherwise the first returned grid is the stop point. A ten-draw plays one effect
				// and goes straight to DrawResult without spinning, while a single draw plays an
				// effect and then spins.
				stopPosition = res.gridNos[0];
				if(res.isTen)
				{
					UIEffectControl.Instance.ShadeNGUI (true);
					UINormalEffect effect = UINormalEffect.BeginEffect (this, "UI_Treasure_6", rewardPanel.gameObject , 0 , 1);
					EventDelegate.Add (effect.OnFinished, DrawResult);
				}
				else
				{
					UINormalEffect effect = UINormalEffect.BeginEffect (this, "UI_Treasure_2", pondGo , 0 , 1);
					EventDelegate.Add (effect.OnFinished, BeginRotate);
				}
			}

			// The free count is taken from this response rather than from crystalDrawInfo.
			freeTimes.text = res.freeNum.ToString();
			if(PluginSingleton<VersionMgr>.Instance.ruPlural)
			{
				freeTimes.text = res.freeNum + " " + GameMessage.GetRuLang(res.freeNum, GameMessage.GetLang("Times_Ru1"), GameMessage.GetLang("Times_Ru2"), GameMessage.GetLang("Times_Ru5"));
			}
			oncePrice.gameObject.SetActive(res.freeNum <= 0);
			freeTimes.gameObject.SetActive(res.freeNum>0);

			// The rewards are stored now but only shown when DrawResult runs.
			drawReward = RefReward.GetRewardList (res.awards);
			UIWidgetEffect.StopEffect(once.gameObject);
		} else {
			// On failure, the result code's name is shown as the message.
			GameMessage.ShowMessage(res.ret.ToString());
		}
	}


	
}
