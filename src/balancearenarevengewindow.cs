/*
 * Lists the opponents held in BalanceArenaMgr.RevengeInfoList, one reusable row each, showing
 * name, win rate, server, coin reward and a model preview of the first card. Each row can start a
 * revenge fight, and the window can buy extra revenge attempts. OnOpen fills the list and the
 * remaining-attempts label through OnSetEnemyInfo. While the window is open, replies to a buy
 * request or a revenge update rerun that same refresh. Both the row's fight button and the
 * window's buy button first check the daily and weekly settlement states, then fall back through
 * buying, VIP upgrade and maximum-reached prompts.
 */
using System.Collections.Generic;
using UnityEngine;

using c2g;
using CrystalNetClient;

public class BalanceArenaRevengeWindow : BaseWindowWrapper<BalanceArenaRevengeWindow>
{
	UITable grid;
	UIPanel panel;
	GameObject uiGroup;
	UILabel lblRevengeTimes;
	UIButton btnBuyRevengeTimes;

	UIButton btnClose;
	/// <summary>
	/// VIP table entry for the player's current level, refreshed by OnSetEnemyInfo and read by
	/// OnBuyTimes, so OnBuyTimes depends on the window having been opened first.
	/// </summary>
	RefVIP refVip;
	GameObject objNot;

	/// <summary>
	/// Row wrapper for one opponent; InitGroup binds the controls and the fight button once, and
	/// SetGroupValue fills or hides the row.
	/// </summary>
	class BalanceArenaRevengeGroup
	{
		UILabel lblName;
		UILabel lblWinPre;
		UITexture avatar;
		GameObject avatarControl;
		UILabel lblServer;
		UIButton btnGo;
		UILabel lblScore;
		ModelPreview preview;
		/// <summary>
		/// Opponent id captured in SetGroupValue and passed to the attack window by OnFight.
		/// </summary>
		long cid;

		GameObject parents;

		public void InitGroup(GameObject obj)
		{
			parents = obj;
			lblName = obj.GetChildControl<UILabel>( "Lbl_Name" );
			lblWinPre = obj.GetChildControl<UILabel>( "Lbl_WinPre" );
			avatar = obj.GetChildControl<UITexture>( "avatar" );
			avatarControl = obj.GetChildControl<Transform>( "avatar" ).gameObject;
			lblServer = obj.GetChildControl<UILabel>( "Lbl_Server" );
			btnGo = obj.GetChildControl<UIButton>( "Btn_Revenge" );
			lblScore = obj.GetChildControl<UILabel>( "Lbl_Num" );

			EventDelegate.Set( btnGo.onClick, OnFight );
		}

		// 设置信息
		public void SetGroupValue(BalanceArenaInfo _info)
		{
			// A null info hides the row and leaves cid and the preview from its previous fill in
			// place.
			parents.gameObject.SetActive(_info != null);
			if(_info == null)
			{
				return;
			}

			cid = _info.cid;
			// 名字
			lblName.text = _info.name.ToString();
			// 胜率 加百分号
			float proportion = (_info.winTime + _info.loseTime) == 0 ? 50 : ((_info.winTime * 100) / (_info.winTime + _info.loseTime));
			lblWinPre.text = GameMessage.GetLang("$Win_BalanceRevengeWindow_Rota", proportion + "%");
			// 服务器
			lblServer.text = GameMessage.GetLang("$Win_BalanceRevengeWindow_Server", Singleton<LoginMgr>.Instance.GetIdAndServerName(_info.serverId).Equals(string.Empty) ? GameMessage.GetLang("balanceArenaDefaultServerName") : Singleton<LoginMgr>.Instance.GetIdAndServerName(_info.serverId));
			// 赢取竞技点
			lblScore.text = _info.canGetCoin.ToString();
			// 演示半身像
			if (avatar == null)
			{
				return;
			}

			// The model step below runs only when the row has an avatar texture. The first entry
			// of cardIDList is treated as the leader card; a zero id only logs an error, and the
			// lookup still goes ahead.
			if (_info.cardIDList[0] == 0)
				Debug.LogError("找不到队长卡，用临时卡牌展示");

			int cardID = RefBalanceCard.GetBalanceCard(_info.cardIDList[0]).CardId;
			// A CardId of 0 from the balance card table falls back to the configured default card.
			cardID = cardID == 0 ? PluginSingleton<GeneralDefine>.Instance.HonorRoomDefaultCardId : cardID;
			var refCard = RefCard.GetCardData(cardID);
			// If no card data exists, the row keeps whatever preview it already had.
			if (refCard == null)
				return;

			// Rows are reused, so the previous preview is destroyed before a new one is created on
			// the same texture.
			ModelPreviewManager.Instance.DestroyModelPreview(preview, avatar.gameObject, avatar);
			preview = null;
			preview = ModelPreviewManager.Instance.CreateModelPreview(refCard, avatar, null);

			if (preview != null)
			{
				// Clicks and drags on the avatar are forwarded to the newly created preview.
				UIEventListener.Get( avatarControl ).onClick = preview.ClickAvatar;
				UIEventListener.Get( avatarControl ).onDrag = preview.DragAvatar;
			}
		}

		// 复仇对手
		void OnFight()
		{
			// Checks run in order: daily settlement blocks with a message, and weekly settlement
			// offers to close this window and return from the arena window. Only after both are
			// the remaining attempts checked.
			if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
			{
				GameMessage.ShowMessage("Balance_Truce");
				return;
			}

			if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
			{
				BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), () =>
				{
					BaseWindowWrapper<BalanceArenaRevengeWindow>.instance.DoClose();
					BaseWindowWrapper<BalanceArenaWindow>.instance.OnReturn();
				});
				return;
			}

			RefVIP refVip = RefVIP.GetRefVIPInfo( PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel );
			// Remaining attempts = VIP daily allowance + extra attempts bought today − fights used
			// today, e.g. 5 + 1 − 4 = 2; zero or less leads to the buying flow.
			int tate = refVip.DailyBalanceRevengeTimes + PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.RefreshType_Balance_ExtraRevengeTimes) - PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.RefreshType_Balance_FightTimes);
			if (tate <= 0)
			{
				int vipBuyCount = refVip.DailyBalanceRevengeCanBuy;
				int alreadyBuyCount = PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.RefreshType_Balance_ExtraRevengeTimes);
				// The price row is picked by how many attempts were already bought today, so each
				// further purchase can have its own price.
				int price = RefCrystalPrice.GetRefCrystalPrice(alreadyBuyCount).BuyBalanceRevenge;
				// -1 means the VIP level allows unlimited purchases; otherwise buying is allowed
				// while fewer than the allowance have been bought.
				if (vipBuyCount == -1 || vipBuyCount > alreadyBuyCount)
				{
					BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
						GameMessage.GetLang("BalanceNoEnoughRevangeTimes", price),
						GameMessage.GetLang("Cancel"),
						GameMessage.GetLang("OK"),
						UnityEngineExtends.DoNothing,
						() =>
						{
							// Requests one attempt only if the crystal check passes; a reply with
							// the buy sub-command reaches S2111_Balance_BuyRevengeTimes, which
							// refreshes the list.
							if (ItemMgr.CheckItemCount(PrizeType.Crystal, price, 0, true, 0))
								PluginSingleton<BalanceArenaMgr>.Instance.OnC2111_Balance_BuyRevengeTimes(1);
						});
					return;
				}

				// Purchases are used up. Below max VIP the prompt names the next level and can
				// open the crystal shop; at max VIP only a notice is shown.
				if (!refVip.IsMaxLv)
				{
					RefVIP vipInfo = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel + 1);
					BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
						GameMessage.GetLang("BalanceArena_OpenSmallTimeVipUpTip", vipInfo.VIPLevel, vipInfo.RefreshBalanceFightCanBuy),
						GameMessage.GetLang("Cancel"),
						GameMessage.GetLang("OK"),
						UnityEngineExtends.DoNothing,
						() => { WindowManager.Instance.OpenAndRecordAllOpen<ShopBuyCrystalWindow>(BaseWindowWrapper<ShopBuyCrystalWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance); });
					return;
				}
				else
				{
					BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip( GameMessage.GetLang("Balance_FightBoughtTimes_Max"));
				}
				return;	
			}
			// Enough attempts are left, so the attack window opens for this opponent with the
			// revenge opponent type.
			BaseWindowWrapper<BalanceArenaAttackWindow>.instance.OpenTeamWindow(cid, BalanceOpponentType.BalanceOpponent_Revenge);
		}
	}

	List<BalanceArenaRevengeGroup> viewList = new List<BalanceArenaRevengeGroup>();

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		
		grid = uiPrefab.GetChildControl<UITable>( "UISv_List/Panel/Grid" );
		panel = uiPrefab.GetChildControl<UIPanel>( "UISv_List/Panel" );
		uiGroup = uiPrefab.GetChildControl<Transform>( "UISv_List/Top" ).gameObject;
		lblRevengeTimes = uiPrefab.GetChildControl<UILabel>("Btn_Add/Lbl_Times");
		btnBuyRevengeTimes = uiPrefab.GetChildControl<UIButton>("Btn_Add");
		btnClose = uiPrefab.GetChildControl<UIButton>( "Btn_Close" );
		objNot = uiPrefab.GetChildControl<Transform>("Lbl_Not").gameObject;
		EventDelegate.Set( btnBuyRevengeTimes.onClick, OnBuyTimes );
		EventDelegate.Set( btnClose.onClick, DoClose );
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		// Both handlers only rerun OnSetEnemyInfo and are registered between OnPreOpen and
		// OnPreClose.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)PACKAGE_ID.MSG_ID_BALANCE, (int)BalanceSubCmd.eSC_Balance_BuyRevengeTimes_Num, S2111_Balance_BuyRevengeTimes);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)PACKAGE_ID.MSG_ID_BALANCE, (int)BalanceSubCmd.eSC_Balance_UpdateRevenge_Num, S2113_Balance_UpdateRevenge);
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)PACKAGE_ID.MSG_ID_BALANCE, (int)BalanceSubCmd.eSC_Balance_BuyRevengeTimes_Num, S2111_Balance_BuyRevengeTimes);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)PACKAGE_ID.MSG_ID_BALANCE, (int)BalanceSubCmd.eSC_Balance_UpdateRevenge_Num, S2113_Balance_UpdateRevenge);
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		OnSetEnemyInfo();
	}

	void OnSetEnemyInfo()
	{
		refVip = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel);
		// Same remaining-attempts formula as OnFight; the label can therefore show zero or a
		// negative count.
		var tate = refVip.DailyBalanceRevengeTimes + PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.RefreshType_Balance_ExtraRevengeTimes) - PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.RefreshType_Balance_FightTimes);
		lblRevengeTimes.text = RefLanguage.GetLang("$balanceArenaRevengeTimes", tate);

		List<BalanceArenaInfo> enemyInfo = PluginSingleton<BalanceArenaMgr>.Instance.RevengeInfoList;
		// The empty-list notice appears only when there are no opponents; leftover rows are hidden
		// by the last loop.
		objNot.SetActive(enemyInfo.Count == 0);
		
		// Rows are created only to reach the opponent count and are never destroyed; e.g. 5
		// existing rows and 2 opponents fill rows 0–1 and hide rows 2–4.
		for ( int i = viewList.Count, count = enemyInfo.Count; i < count; i++ )
		{
			BalanceArenaRevengeGroup item = new BalanceArenaRevengeGroup();
			GameObject go = NGUITools.AddChild(grid.gameObject, uiGroup);
			item.InitGroup(go);
			viewList.Add( item );
			grid.repositionNow = true;
		}

		for ( int i = 0, count = enemyInfo.Count; i != count; i++ )
		{
			BalanceArenaRevengeGroup item = viewList[ i ];
			item.SetGroupValue(enemyInfo[i]);
			grid.repositionNow = true;
		}

		for ( int i = enemyInfo.Count, count = viewList.Count; i < count; i++ )
		{
			BalanceArenaRevengeGroup item = viewList[ i ];
			item.SetGroupValue(null);
			grid.repositionNow = true;
		}
	}

	/// <summary>
	/// 购买挑战次数
	/// </summary>
	void OnBuyTimes()
	{
		if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
		{
			GameMessage.ShowMessage("Balance_Truce");
			return;
		}

		if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
		{
			BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), () =>
			{
				DoClose();
				BaseWindowWrapper<BalanceArenaWindow>.instance.OnReturn();
			});
			return;
		}

		// Uses the refVip cached by OnSetEnemyInfo rather than re-reading the VIP level.
		int vipBuyCount = refVip.DailyBalanceRevengeCanBuy;
		int alreadyBuyCount = PluginSingleton<DailyRefreshValueMgr>.Instance.GetDailyRefreshValue(DailyRefresh_ValueType.RefreshType_Balance_ExtraRevengeTimes);
		int price = RefCrystalPrice.GetRefCrystalPrice(alreadyBuyCount).BuyBalanceRevenge;
		// 可购买次数不限 或者 已购买次数小于当前VIP可购买次数 => 可以购买
		if (vipBuyCount == -1 || vipBuyCount > alreadyBuyCount)
		{
			// The prompt shows the price of the next purchase and how many attempts were already
			// bought today.
			string tooltip = GameMessage.GetLang("$balanceArenaRevengeCount", price) + '\n' + GameMessage.GetLang("$alreadybuycount", alreadyBuyCount);
			BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(tooltip, 
				()=>
				{
					if (ItemMgr.CheckItemCount(PrizeType.Crystal, price, 0, true, 0))
						PluginSingleton<BalanceArenaMgr>.Instance.OnC2111_Balance_BuyRevengeTimes(1);
				}, UnityEngineExtends.DoNothing
				);
			return;
		}

		// 不是vip满级 => 提示升级vip
		if (!refVip.IsMaxLv)
		{
			// The prompt shows the next VIP level and its daily purchase allowance; OK opens the
			// crystal shop together with the resource bar.
			RefVIP vipInfo = RefVIP.GetRefVIPInfo(PluginSingleton<PlayerInforMgr>.Instance.GetVipInfo().VIPLevel + 1);
			BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(
				GameMessage.GetLang("BalanceArena_OpenSmallTimeVipUpTip", vipInfo.VIPLevel, vipInfo.DailyBalanceRevengeCanBuy),
				GameMessage.GetLang("Cancel"),
				GameMessage.GetLang("OK"),
				UnityEngineExtends.DoNothing,
				() => { WindowManager.Instance.OpenAndRecordAllOpen<ShopBuyCrystalWindow>(BaseWindowWrapper<ShopBuyCrystalWindow>.instance, BaseWindowWrapper<PlayerResourceBarWindow>.instance); });
			return;
		}
		// Reached only at maximum VIP once the purchase allowance is used up.
		BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip( GameMessage.GetLang("Balance_FightBoughtTimes_Max"));
	}

	void S2111_Balance_BuyRevengeTimes(NetworkPacket _msg)
	{
		OnSetEnemyInfo();
	}

	void S2113_Balance_UpdateRevenge(NetworkPacket _msg)
	{
		OnSetEnemyInfo();
	}
}
