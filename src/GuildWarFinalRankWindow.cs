/*
 * Shows the guild-final battlefield's player ranking and the player's own rank. OnPreOpen
 * registers the 10/81 battlefield reply and queries it for the main final window's match type.
 * OnOpen draws from the cached battlefield data, and each successful reply redraws it.
 */
using System.Collections.Generic;
using c2g;
using CrystalNetClient;
using UnityEngine;

public class GuildWarFinalRankWindow : BaseWindowWrapper<GuildWarFinalRankWindow>
{
	private UIButton btnClose;

	private UILabelEx myRank;

	/// <summary>
	/// Recycled scroll list of GuildFinalPlayerGroup rows, fed with the battlefield ranking.
	/// </summary>
	private PlayerRankList<GuildFinalPlayerGroup> scoreRank = new PlayerRankList<GuildFinalPlayerGroup>();

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Out");
		EventDelegate.Add(btnClose.onClick, OnReturn);
		myRank = uiPrefab.GetChildControl<UILabelEx>("Lbl_Rank");
		scoreRank.Init(uiPrefab.GetChildControl<UIPanel>("UISv_RankList/Panel"), uiPrefab.GetChildControl<UIWrapItem>("UISv_RankList/Panel/UIGrid"));
		subUIPanels.Add(scoreRank.listPanel);
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 81, S0a51_BattlefieldInfo, false);
		PluginSingleton<GuildFinalMgr>.Instance.Send_QueryBattlefieldInfo(BaseWindowWrapper<GuildWarFinalWindow>.instance.matchTeamInfo.matchType);
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 81, S0a51_BattlefieldInfo);
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		RefreshWnd();
	}

	private void RefreshWnd()
	{
		List<ArenaOpponentInfo> allRank = BaseWindowWrapper<GuildWarFinalWindow>.instance.battlefieldInfo.GetAllRank();
		scoreRank.RefreshListView(allRank);
		// Cleared first so that no old rank remains when there is no isSelf entry. With rank 12,
		// the label reads the ranking prefix followed by 12.
		myRank.text = string.Empty;
		for (int i = 0; i < allRank.Count; i++)
		{
			if (allRank[i].isSelf)
			{
				myRank.text = GameMessage.GetLang("$Win_ArenaPrepare_Ranking") + allRank[i].ranking;
				break;
			}
		}
	}

	private void S0a51_BattlefieldInfo(NetworkPacket _msg)
	{
		S_GuildFinals_BattlefieldInfo.data packetData = _msg.GetPacketData<S_GuildFinals_BattlefieldInfo.data>();
		if (packetData.res == core.ProtoEnum.GeneralErrorResult._GamePlayResultSuccess)
		{
			RefreshWnd();
		}
	}
}
