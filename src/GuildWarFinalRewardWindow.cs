/*
 * Shows the guild-final rewards under three toggles: guild rank prizes, single rank prizes and the
 * server-wide win reward. OnOpen builds all three from config tables, then turns the server tab on
 * and applies it directly. Each toggle's onChange handler shows or hides only its own content.
 * Rank rows are clones of a hidden template bound through ActivityRewardGroup, and server rewards
 * are clones of a loaded prefab bound through RewardItemGroup.
 */
using System.Collections.Generic;
using c2g;
using UnityEngine;

public class GuildWarFinalRewardWindow : BaseWindowWrapper<GuildWarFinalRewardWindow>
{
	private UIButton btnClose;

	private UITable tableGuild;

	private UITable tableSingle;

	private UIPanel panel;

	private UIScrollView scroll;

	private GameObject rankTemp;

	private GameObject allGo;

	private GameObject allReward;

	private UIGrid allGrid;

	private List<BagItemGroup> rewardUIList = new List<BagItemGroup>();

	private UIToggle toggleGuild;

	private UIToggle toggleSingle;

	private UIToggle toggleAll;

	protected override void OnInitUIControlLogic()
	{
		btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Out");
		EventDelegate.Add(btnClose.onClick, OnReturn);
		tableGuild = uiPrefab.GetChildControl<UITable>("UISv_RankList/Panel/UIGuildGrid");
		tableSingle = uiPrefab.GetChildControl<UITable>("UISv_RankList/Panel/UISingleGrid");
		rankTemp = uiPrefab.GetChildControl<Transform>("UISv_RankList/Container_Rank").gameObject;
		// Used only as a template; each clone is activated as it is made.
		rankTemp.SetActive(false);
		panel = uiPrefab.GetChildControl<UIPanel>("UISv_RankList/Panel");
		scroll = uiPrefab.GetChildControl<UIScrollView>("UISv_RankList/Panel");
		// Prefab for the server reward items, loaded here and cloned once per reward.
		allGo = PluginSingleton<LocalAssetMgr>.Instance.Load_UI("Prefab_Reward", false, true);
		allReward = uiPrefab.GetChildControl<Transform>("Container_SeverReward").gameObject;
		allGrid = uiPrefab.GetChildControl<UIGrid>("Container_SeverReward/RewardList");
		toggleGuild = uiPrefab.GetChildControl<UIToggle>("Btn_Rank");
		EventDelegate.Add(toggleGuild.onChange, ChangeToGuild);
		toggleSingle = uiPrefab.GetChildControl<UIToggle>("Btn_Single");
		EventDelegate.Add(toggleSingle.onChange, ChangeToSingle);
		toggleAll = uiPrefab.GetChildControl<UIToggle>("Btn_Sever");
		EventDelegate.Add(toggleAll.onChange, ChangeToAll);
		rewardUIList.Clear();
		subUIPanels.Add(panel);
	}

	protected override void OnInitCfg()
	{
		base.OnInitCfg();
		// Made anew on each opening, so its rank tables are built once in its lifetime.
		destroy = true;
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		RefreshGuildRank();
		RefreshSingleRank();
		RefreshAllReward();
		toggleAll.value = true;
		// ChangeToAll is also called directly, which hides both rank tables and shows the server
		// rewards whatever onChange did.
		ChangeToAll();
	}

	private void ChangeToGuild()
	{
		// Shows or hides the guild table with its toggle. When shown, the table is laid out again
		// and the scroll view goes back to its start.
		tableGuild.gameObject.SetActive(toggleGuild.value);
		if (toggleGuild.value)
		{
			tableGuild.Reposition();
			scroll.ResetPosition();
		}
	}

	private void ChangeToSingle()
	{
		tableSingle.gameObject.SetActive(toggleSingle.value);
		if (toggleSingle.value)
		{
			tableSingle.Reposition();
			scroll.ResetPosition();
		}
	}

	private void ChangeToAll()
	{
		// Turning the server tab off only hides its panel. Turning it on hides both rank tables
		// and shows the panel.
		if (!toggleAll.value)
		{
			allReward.SetActive(false);
			return;
		}
		tableGuild.gameObject.SetActive(false);
		tableSingle.gameObject.SetActive(false);
		allReward.SetActive(true);
	}

	private void RefreshGuildRank()
	{
		// One row per guild prize entry, in the order the map's Values enumerate. Each row shows
		// the mail's prize together with the entry's lower and upper rank limits.
		List<RefGuildFinalGuildPrize> list = new List<RefGuildFinalGuildPrize>(RefGuildFinalGuildPrize.guildPrizeMap.Values);
		for (int i = 0; i < list.Count; i++)
		{
			RefGuildFinalGuildPrize refGuildFinalGuildPrize = list[i];
			GameObject gameObject = NGUITools.AddChild(tableGuild.gameObject, rankTemp);
			gameObject.SetActive(true);
			ActivityRewardGroup activityRewardGroup = new ActivityRewardGroup();
			activityRewardGroup.InitGroup(gameObject);
			RankRewardInfo rankRewardInfo = new RankRewardInfo();
			rankRewardInfo.SetData(RefMail.GetRef(refGuildFinalGuildPrize.MailID).PrizeID, refGuildFinalGuildPrize.RankLowerLimit, refGuildFinalGuildPrize.RankUpperLimit);
			activityRewardGroup.SetGroupValue(rankRewardInfo);
		}
	}

	private void RefreshSingleRank()
	{
		// Works like RefreshGuildRank, but for the single-player prize table under its own grid.
		List<RefGuildFinalSinglePrize> list = new List<RefGuildFinalSinglePrize>(RefGuildFinalSinglePrize.singlePrizeMap.Values);
		for (int i = 0; i < list.Count; i++)
		{
			RefGuildFinalSinglePrize refGuildFinalSinglePrize = list[i];
			GameObject gameObject = NGUITools.AddChild(tableSingle.gameObject, rankTemp);
			gameObject.SetActive(true);
			ActivityRewardGroup activityRewardGroup = new ActivityRewardGroup();
			activityRewardGroup.InitGroup(gameObject);
			RankRewardInfo rankRewardInfo = new RankRewardInfo();
			rankRewardInfo.SetData(RefMail.GetRef(refGuildFinalSinglePrize.MailID).PrizeID, refGuildFinalSinglePrize.RankLowerLimit, refGuildFinalSinglePrize.RankUpperLimit);
			activityRewardGroup.SetGroupValue(rankRewardInfo);
		}
	}

	private void RefreshAllReward()
	{
		// The prize comes from the mail whose ID is read from the general config key
		// GuildFinalWinMailID, with 90008 passed as the default.
		int prizeID = RefMail.GetRef(RefGeneral.GetIntValue("GuildFinalWinMailID", 90008)).PrizeID;
		List<RewardStruct> rewardList = RefReward.GetRewardList(RefReward.GetReward(prizeID), null);
		for (int i = 0; i < rewardList.Count; i++)
		{
			RewardItemGroup rewardItemGroup = new RewardItemGroup();
			// Rows are reused by index and cloned from allGo only when the rewards outnumber them;
			// the loop below hides any extras.
			if (i >= rewardUIList.Count)
			{
				rewardItemGroup = new RewardItemGroup();
				rewardItemGroup.InitGroup(NGUITools.AddChild(allGrid.gameObject, allGo));
				rewardUIList.Add(rewardItemGroup);
			}
			rewardUIList[i].parent.SetActive(true);
			rewardUIList[i].SetData(rewardList[i], false);
			rewardUIList[i].UseItemTips(UIWidget.Pivot.Right);
		}
		for (int j = rewardList.Count; j < rewardUIList.Count; j++)
		{
			rewardUIList[j].parent.SetActive(false);
		}
		// Asks the grid to lay out its children again on its next update.
		allGrid.repositionNow = true;
	}
}
