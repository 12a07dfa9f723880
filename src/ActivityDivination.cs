/*
 * Shows the limited-time divination activity: draw buttons wired to the lottery manager, prices
 * coloured against the player's crystals, the featured card, an activity countdown, a free-draw
 * countdown, and the player's score, rank and rank rewards. OnInitUIControlLogic binds the
 * controls once. OnPreOpen registers network handlers and the activity-data message, asks for the
 * rank list, and fills the view from the activity manager's cached data. OnPreClose undoes each
 * registration using the same keys. Between those two, server replies and per-frame window-manager
 * updates refresh parts of the view, all reading state held by the activity and lottery managers.
 */
using System;
using c2g;
using CrystalNetClient;
using core;
using UnityEngine;

public class ActivityDivination : ActivitySubWindow
{
	private UIButton drawOnce;

	private UIButton drawTen;

	private UILabelEx oncePrice;

	private UILabelEx tenPrice;

	private ViewCardGroup viewCard = new ViewCardGroup();

	private UIButton rewardRule;

	private UILabelEx time;

	private UILabelEx tips;

	private UILabelEx score;

	private UILabelEx rank;

	private GameObject noRewardTips;

	private WrapRankAndReward rankRewardView = new WrapRankAndReward();

	private ItemGroup[] rewardList = new ItemGroup[4];

	private UISprite freeTryTip;

	private UILabelEx leftTime_FreeTry;

	private UIButton btnRule;

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		drawOnce = uiPrefab.GetChildControl<UIButton>("Btn_DrawOnce");
		drawTen = uiPrefab.GetChildControl<UIButton>("Btn_DrawTen");
		EventDelegate.Add(drawOnce.onClick, Singleton<LotteryMgr>.Instance.ActivityDrawOnce);
		EventDelegate.Add(drawTen.onClick, Singleton<LotteryMgr>.Instance.ActivityTenTimes);
		oncePrice = uiPrefab.GetChildControl<UILabelEx>("Lbl_TimeFree/Lbl_Cost");
		tenPrice = uiPrefab.GetChildControl<UILabelEx>("Btn_DrawTen/Lbl_Cost");
		viewCard.InitGroup(uiPrefab.GetChildControl<Transform>("Prefab_CardView").gameObject);
		time = uiPrefab.GetChildControl<UILabelEx>("Lbl_Time");
		tips = uiPrefab.GetChildControl<UILabelEx>("Lbl_Tip");
		score = uiPrefab.GetChildControl<UILabelEx>("Info/Lbl_Score");
		rank = uiPrefab.GetChildControl<UILabelEx>("Info/Lbl_Rank");
		noRewardTips = uiPrefab.GetChildControl<Transform>("Info/Lbl_NoRewardTip").gameObject;
		// Reuses any existing group and binds slot i to the child whose name ends in i, so the
		// array length must match the number of reward children in the prefab.
		for (int i = 0; i < rewardList.Length; i++)
		{
			if (rewardList[i] == null)
			{
				rewardList[i] = new ItemGroup();
			}
			rewardList[i].InitGroup(uiPrefab.GetChildControl<Transform>("Info/RewardList/Prefab_Reward" + i).gameObject);
		}
		// rewardPanel is inherited from the base type; the same panel is handed both to the rank
		// view and to subUIPanels.
		rewardPanel = uiPrefab.GetChildControl<UIPanel>("UISv_Rank/Panel");
		rankRewardView.Init(rewardPanel, GameMessage.GetLang("$LimitDivination_Score"));
		freeTryTip = uiPrefab.GetChildControl<UISprite>("Spt_FreeTip");
		leftTime_FreeTry = uiPrefab.GetChildControl<UILabelEx>("Lbl_TimeFree");
		subUIPanels.Add(rewardPanel);
		btnRule = uiPrefab.GetChildControl<UIButton>("Btn_Rule");
		EventDelegate.Set(btnRule.onClick, OnRuleClick);
	}

	private void OnRuleClick()
	{
		BaseWindowWrapper<RuleWindow>.instance.OpenWindow(RuleType.RuleType_NewestDivide);
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		// The handlers are registered before the rank query is sent, so its reply is not missed;
		// OnPreClose unregisters the same three pairs.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(12, 26, OnGetTimeDivinationInfo);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(12, 27, OnGetDivinationRankList);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(3, 34, OnGetDrawCardResult);
		WinMsg.RegisterMsg(WinMsgType.ACTIVITY_DATA_UPDATE, OnUpdateItem);
		PluginSingleton<ActivityMgr>.Instance.Send_QueryTimeDivinationRank();
		// These direct calls with null fill the prices and featured card from already cached data
		// without waiting for a reply; neither handler reads its argument.
		OnUpdateItem(null);
		OnGetTimeDivinationInfo(null);
		// Both countdowns are recomputed on every window-manager update while the window is open,
		// and they are removed again in OnPreClose.
		EventDelegate.Add(WindowManager.Instance.onUpdate, RefreshTime);
		EventDelegate.Add(WindowManager.Instance.onUpdate, RefreshLeftTimeOfFreeTry);
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(12, 26, OnGetTimeDivinationInfo);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(12, 27, OnGetDivinationRankList);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(3, 34, OnGetDrawCardResult);
		WinMsg.UnregisterMsg(WinMsgType.ACTIVITY_DATA_UPDATE, OnUpdateItem);
		// Clears the featured card, because Refresh only sets it when a valid card id is present
		// and a previous card would otherwise remain.
		viewCard.SetCardGroupValue(null, null);
		EventDelegate.Remove(WindowManager.Instance.onUpdate, RefreshTime);
		EventDelegate.Remove(WindowManager.Instance.onUpdate, RefreshLeftTimeOfFreeTry);
	}

	protected override void Refresh()
	{
		CardInfo cardInfo = new CardInfo();
		TDCActivityInfo.data timeDivineInfo = PluginSingleton<ActivityMgr>.Instance.timeDivineInfo;
		// A showCardId of 0, or an id with no reference entry, leaves the card view unchanged
		// while the tip text is still updated.
		if (timeDivineInfo.showCardId != 0)
		{
			RefUniformItem refUniformItem = RefUniformItem.GetRef(timeDivineInfo.showCardId);
			if (refUniformItem != null)
			{
				cardInfo.SetRefData(refUniformItem.ItemID, 1);
				viewCard.SetCardGroupValue(cardInfo, this);
			}
		}
		tips.text = GameMessage.GetLang("$Win_ActDivination_Tip", timeDivineInfo.scoreBasic);
	}

	private void OpenActivityRule()
	{
		TDCActivityInfo.data timeDivineInfo = PluginSingleton<ActivityMgr>.Instance.timeDivineInfo;
		BaseWindowWrapper<ActivityRuleWindow>.instance.OpenRuleWindow("$Win_RuleTitle_LimitDivine", GameMessage.GetLang("$Win_Rule_LimitDivine", timeDivineInfo.scoreBasic, timeDivineInfo.rankLimit, timeDivineInfo.scoreLimit));
	}

	private void OnUpdateItem(object[] _objs)
	{
		RefRandomCard activityRandom = Singleton<LotteryMgr>.Instance.activityRandom;
		oncePrice.text = activityRandom.OneCost.ToString();
		// A price turns red when the player's crystals fall short: with 250 crystals, a ten-draw
		// cost of 280 shows red while a one-draw cost of 28 stays white.
		oncePrice.color = ((PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= activityRandom.OneCost) ? Color.white : Color.red);
		tenPrice.text = activityRandom.TenCost.ToString();
		tenPrice.color = ((PluginSingleton<PlayerInforMgr>.Instance.playerInfo.crystal >= activityRandom.TenCost) ? Color.white : Color.red);
	}

	private void OnGetTimeDivinationInfo(NetworkPacket _msg)
	{
		Refresh();
	}

	private void RefreshTime()
	{
		time.text = TimeUtil.GetActivityTime(PluginSingleton<ActivityMgr>.Instance.timeDivineInfo.endTime);
	}

	private void RefreshLeftTimeOfFreeTry()
	{
		// Seconds until the next free draw, truncated toward zero: 90.7 s gives 90 and shows the
		// countdown, while any value at or below 0 shows the free sprite and the free label
		// instead.
		int num = (int)PluginSingleton<ActivityMgr>.Instance.nextFreeTryTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds;
		freeTryTip.gameObject.SetActive(num <= 0);
		leftTime_FreeTry.gameObject.SetActive(num > 0);
		if (num > 0)
		{
			string str = TimeUtil.SecondsToTime_Twe(num);
			leftTime_FreeTry.text = GameMessage.GetLang("$freetimeCD", str);
		}
		else
		{
			leftTime_FreeTry.text = GameMessage.GetLang("$Win_Divination_Timeforfree");
		}
	}

	private void OnGetDivinationRankList(NetworkPacket _msg)
	{
		TDCActivityInfo.data timeDivineInfo = PluginSingleton<ActivityMgr>.Instance.timeDivineInfo;
		score.text = GameMessage.GetLang("$LimitDivination_ScoreNow", PluginSingleton<ActivityMgr>.Instance.divineScore);
		int num = PluginSingleton<ActivityMgr>.Instance.divineRank;
		// Only a rank from 1 to rankLimit counts as placed: with rankLimit 100, rank 5 is shown in
		// green, while rank 0 or 150 shows the out-of-rank text formatted with 100.
		if (num <= timeDivineInfo.rankLimit && num > 0)
		{
			rank.text = string.Format(GameMessage.GetLang("SprintLevel_InRank"), num);
			rank.color = Color.green;
		}
		else
		{
			// When the player is unplaced, the rank passed to GetRankReward becomes -1 if the
			// score has reached scoreLimit; otherwise the unplaced rank itself is passed.
			if (PluginSingleton<ActivityMgr>.Instance.divineScore >= timeDivineInfo.scoreLimit)
			{
				num = -1;
			}
			rank.text = string.Format(GameMessage.GetLang("SprintLevel_OutRank"), timeDivineInfo.rankLimit);
			rank.color = Color.white;
		}
		RankRewardInfo rankReward = ActivityMgr.GetRankReward(num, PluginSingleton<ActivityMgr>.Instance.divineRewards);
		// At most four rewards are shown: 6 entries fill all four slots, 2 entries fill slots 0
		// and 1 and hide 2 and 3, and a null reward hides all four and shows the no-reward tip.
		int shownCount = ((rankReward != null) ? Mathf.Min(rankReward.rewardList.Count, rewardList.Length) : 0);
		noRewardTips.SetActive(shownCount == 0);
		for (int i = 0; i < shownCount; i++)
		{
			rewardList[i].SetGroupValue(rankReward.rewardList[i], false);
			rewardList[i].UseItemTips(UIWidget.Pivot.Top);
		}
		for (int j = shownCount; j < rewardList.Length; j++)
		{
			rewardList[j].Show(false);
		}
		rankRewardView.RefreshListView(PluginSingleton<ActivityMgr>.Instance.divineRankList, PluginSingleton<ActivityMgr>.Instance.divineRewards);
	}

	private void OnGetDrawCardResult(NetworkPacket _msg)
	{
		S_DrawRandomCards.data packetData = _msg.GetPacketData<S_DrawRandomCards.data>();
		core.ProtoEnum.GeneralErrorResult res = packetData.res;
		// Any result other than success is ignored here; only success opens the result window and
		// plays its effect.
		if (res == core.ProtoEnum.GeneralErrorResult.Succe)
		{
			WindowManager.Instance.OpenAndRecordAllOpen<DivinationResultWindow>(BaseWindowWrapper<DivinationResultWindow>.instance);
			BaseWindowWrapper<DivinationResultWindow>.instance.PlayEffect();
		}
	}
}
