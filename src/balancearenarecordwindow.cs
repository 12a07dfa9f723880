/*
 * Shows up to ten balance arena fight records in a scrolling table and lets the player open a
 * replay of each. Opening the window registers two balance-protocol handlers and then asks
 * BalanceArenaMgr for the record list. The list reply triggers RefreshRecordList, which reuses or
 * creates one RecordGroup row per record from the manager's recordList. Clicking a row's playback
 * button sends that row's fightId, and the read-review reply opens ArenaDamageStatisticsWindow
 * with the returned review. Closing the window unregisters both handlers.
 */
using System.Collections.Generic;
using c2g;
using CrystalNetClient;
using UnityEngine;

/// <summary>
/// 按照军团战系统改的 TeamWarRecordWindow
/// </summary>
public class BalanceArenaRecordWindow : BaseWindowWrapper<BalanceArenaRecordWindow>
{
	/// <summary>
	/// One reusable table row; InitGroup must run once on a cloned prefab before SetGroupValue,
	/// which may then be called again to refill or hide the row.
	/// </summary>
	public class RecordGroup : UIGroup
	{
		long fightId;

		UIButton buttonView;
		UILabelEx deltaScore;
		/// <summary>
		/// Prefab colours of the score and platinum labels, saved in InitGroup so a win can restore
		/// them after a loss has turned the labels white.
		/// </summary>
		Color deltaScoreColor;

		UILabel lblPlatinum;
		Color PlatinumColor;

		UISprite matchResult;
		UISprite matchType;
		UILabel lblServerName;
		UILabel lblGuildName;
		UILabel lblName;
		UIPlayerGroup playerGroup = new UIPlayerGroup();

		public override void InitGroup(GameObject _parent)
		{
			base.InitGroup(_parent);
			buttonView = _parent.GetChildControl<UIButton>( "Btn_Playback" );
			deltaScore = _parent.GetChildControl<UILabelEx>( "Lbl_Grades" );

			lblPlatinum = _parent.GetChildControl<UILabelEx>("Lbl_Grades/Lbl_Coin");
			matchResult = _parent.GetChildControl<UISprite>( "Lbl_Grades/Spt_State/Spt_State" );
			matchType = _parent.GetChildControl<UISprite>( "Spt_Action" );
			lblServerName = _parent.GetChildControl<UILabel>("Lbl_TheServer");
			lblGuildName = _parent.GetChildControl<UILabel>("Lbl_Guild");
			lblName = _parent.GetChildControl<UILabel>("Lbl_Name");
			deltaScoreColor = deltaScore.color;
			PlatinumColor = lblPlatinum.color;
			playerGroup.InitGroup(_parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
		}

		public void SetGroupValue( ArenaRecordInfo _record )
		{
			// Both ids are reset to 0 for a null record, so a hidden row keeps no stale fightId
			// for OnReviewClick.
			sid = _record != null ? _record.sideInfo.cid : 0;
			fightId = _record != null ? _record.fightId : 0;

			if (_record == null)
			{
				parent.SetActive(false);
				return;
			}

			parent.SetActive(true);
			// GetIdAndServerName is called twice; an empty result is replaced by the localized
			// default server name.
			lblServerName.text = Singleton<LoginMgr>.Instance.GetIdAndServerName(_record.sideInfo.serverId).Equals(string.Empty)
				? GameMessage.GetLang("balanceArenaDefaultServerName")
				: Singleton<LoginMgr>.Instance.GetIdAndServerName(_record.sideInfo.serverId);
			var win = _record.result == (int)BalanceArenaResult.BalanceArena_Win;
			lblGuildName.text = _record.sideInfo.guildName;
			lblName.text = _record.sideInfo.name;
			// Non-negative deltas get an explicit plus sign, e.g. 15 shows "+15" and 0 shows "+0";
			// negative values keep the minus sign from ToString.
			deltaScore.text = _record.scoreDelta >= 0 ? "+" + _record.scoreDelta : _record.scoreDelta.ToString();
			deltaScore.color = win ? deltaScoreColor : Color.white;
			lblPlatinum.text = _record.platinumDelta >= 0 ? "+" + _record.platinumDelta : _record.platinumDelta.ToString();
			lblPlatinum.color = win ? PlatinumColor : Color.white;

			RefIcon.SetSprite( matchResult, _record.result == (int)BalanceArenaResult.BalanceArena_Win ? "ArenaWin" : "ArenaLose" );
			// Rush fights show the attack icon; every other fightType shows the defence icon.
			RefIcon.SetSprite( matchType, _record.fightType == (int)BalanceArenaFightReviewType.BalanceArenaFightReview_Rush ? "ArenaAtk" : "ArenaDef" );
			playerGroup.SetGroupValue(_record.sideInfo);
			// The row's name is the constant minus saveTime, so a later save gives a smaller
			// number; with the table sorting alphabetically by name, newer records come first as
			// long as the names have the same digit count.
			parent.name = (1000000000000000 - _record.saveTime).ToString();
			// EventDelegate.Set replaces any earlier handler, so refilling a row does not stack
			// click callbacks.
			EventDelegate.Set(buttonView.onClick, OnReviewClick);
		}

		void OnReviewClick()
		{
			// Only sends the request; the reply is handled by OnReadArenaFightReview, which is
			// registered only while the window is open.
			PluginSingleton<BalanceArenaMgr>.Instance.OnC210d_Balance_ReadFightReview(fightId);
		}
	}

	UIButton close;

	UITable listGrid;
	UIPanel listPanel;
	GameObject recordGroup;

	List<RecordGroup> recordList = new List<RecordGroup>();

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();

		listPanel = uiPrefab.GetChildControl<UIPanel>( "UISv_RecordList/Panel" );
		listGrid = uiPrefab.GetChildControl<UITable>( "UISv_RecordList/Panel/UIGrid" );
		// Alphabetic sorting orders rows by GameObject name, which SetGroupValue derives from
		// saveTime.
		listGrid.sorting = UITable.Sorting.Alphabetic;
		close = uiPrefab.GetChildControl<UIButton>( "Btn_Out" );
		recordGroup = listPanel.gameObject.GetChildControl<Transform>( "Group_Record" ).gameObject;

		EventDelegate.Set( close.onClick, OnReturn );

		subUIPanels.Add( listPanel );
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		// Handlers are registered before the list request is sent, so the reply cannot arrive
		// before OnGetRecordList is listening.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler( (int)PACKAGE_ID.MSG_ID_BALANCE, (int)BalanceSubCmd.eSC_Balance_GetFightReviewList_Num, OnGetRecordList );
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler( (int)PACKAGE_ID.MSG_ID_BALANCE, (int)BalanceSubCmd.eSC_Balance_ReadFightReview_Num, OnReadArenaFightReview);
		PluginSingleton<BalanceArenaMgr>.Instance.OnC2109_Balance_FightReviews();
	}

	protected override void OnOpen()
	{
		base.OnOpen();
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler( (int)PACKAGE_ID.MSG_ID_BALANCE, (int)BalanceSubCmd.eSC_Balance_GetFightReviewList_Num, OnGetRecordList );
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler( (int)PACKAGE_ID.MSG_ID_BALANCE, (int)BalanceSubCmd.eSC_Balance_ReadFightReview_Num, OnReadArenaFightReview);
	}

	void RefreshRecordList()
	{
		// At most ten rows are shown even if the manager holds more records.
		int showNumber = Mathf.Min( 10, PluginSingleton<BalanceArenaMgr>.Instance.recordList.Count );

		// Rows are only ever added, never destroyed; new ones are created until there are
		// showNumber of them.
		for ( int i = recordList.Count; i < showNumber; i++ )
		{
			recordList.Add( AddGroup() );
			listGrid.repositionNow = true;
		}

		for ( int i = 0; i != showNumber; i++ )
			recordList[ i ].SetGroupValue( PluginSingleton<BalanceArenaMgr>.Instance.recordList[ i ] );

		// Hides rows beyond the manager's count; e.g. 7 existing rows and 3 records fill rows 0–2
		// and hide rows 3–6. With more than ten records this loop does not run.
		for ( int i = PluginSingleton<BalanceArenaMgr>.Instance.recordList.Count; i < recordList.Count; i++ )
		{
			recordList[ i ].SetGroupValue( null );
			listGrid.repositionNow = true;
		}
	}

	RecordGroup AddGroup()
	{
		RecordGroup item = new RecordGroup();
		// Clones the Group_Record template under the table so it takes part in repositioning.
		GameObject go = NGUITools.AddChild(listGrid.gameObject, recordGroup);
		item.InitGroup(go);
		return item;
	}

	void OnGetRecordList( NetworkPacket _msg )
	{
		// The packet itself is not read; rows are rebuilt from BalanceArenaMgr.recordList.
		RefreshRecordList();
	}
	
	void OnReadArenaFightReview(NetworkPacket _msg)
	{
		var data = _msg.GetPacketData<S_Balance_ReadFightReview.data>();
		BaseWindowWrapper<ArenaDamageStatisticsWindow>.instance.OpenRecoredInfo(data.fightReview);
	}
}
