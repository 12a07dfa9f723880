/*
 * Shows the player's guild-final standing against one enemy guild and lists that guild's players
 * so they can be challenged. PrepareAttackGuild stores the target guild and opens the window.
 * OnPreOpen hooks the per-tick timer and two server replies, then queries challenge and
 * battlefield data; OnPreClose undoes each of those hooks. RefreshWnd fills in score, rank, buff
 * text and the player's own arena team from the main final window's battlefield data, and hands
 * the enemy guild's players to EnemyPlayerList, which binds them into recycled EnemyPlayerGroup
 * rows. Each row can show the opponent's team while pressed and can start a fight once the shared
 * cooldown has passed.
 */
using System.Collections.Generic;
using c2g;
using UnityEngine;

public class GuildWarFinalEnemyPointWindow : BaseWindowWrapper<GuildWarFinalEnemyPointWindow>
{
	private UIButton btnClose;

	private UIButton btnRecord;

	private UILabelEx guildName;

	private UILabelEx score;

	private UILabelEx rank;

	private UILabelEx winTimes;

	private UILabelEx fightCD;

	private UILabelEx fightTip;

	private UILabelEx buffContent;

	/// <summary>
	/// Displays the player's own arena team, refilled from CardTeamMgr on every RefreshWnd.
	/// </summary>
	private UITeamDataGroup teamView = new UITeamDataGroup();

	private UIButton changeTeam;

	private EnemyPlayerList enemyList = new EnemyPlayerList();

	/// <summary>
	/// Target enemy guild, set by PrepareAttackGuild before opening and read by RefreshWnd,
	/// ViewPointRecord and each row's challenge click.
	/// </summary>
	private GuildBattleInfo guildBattleInfo;

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		btnClose = uiPrefab.GetChildControl<UIButton>("Btn_Close");
		EventDelegate.Add(btnClose.onClick, OnReturn);
		btnRecord = uiPrefab.GetChildControl<UIButton>("Btn_Record");
		EventDelegate.Add(btnRecord.onClick, ViewPointRecord);
		guildName = uiPrefab.GetChildControl<UILabelEx>("Lbl_Title");
		score = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_Score");
		rank = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_Rank");
		winTimes = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_WinTime");
		fightTip = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_Tip");
		fightCD = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_LoseCD");
		buffContent = uiPrefab.GetChildControl<UILabelEx>("Container_Info/Lbl_Buff");
		teamView.InitGroup(uiPrefab.GetChildControl<Transform>("Container_Team").gameObject);
		changeTeam = uiPrefab.GetChildControl<UIButton>("Container_Team/Btn_Exange");
		EventDelegate.Add(changeTeam.onClick, DefaultOpen.OpenArenaTeamWindow);
		// Rows under the grid are recycled, and EnemyPlayerList binds data to a row whenever the
		// scroll view asks for an index.
		enemyList.Init(uiPrefab.GetChildControl<UIPanel>("UISv_Player/Panel"), uiPrefab.GetChildControl<UIWrapItem>("UISv_Player/Panel/UIGrid"));
		subUIPanels.Add(enemyList.listPanel);
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		EventDelegate.Add(WindowManager.Instance.onUpdate, RefreshTime);
		// Replies 10/82 (challenge info) and 10/81 (battlefield info) both end in RefreshWnd. They
		// are registered before the queries below are sent, and OnPreClose removes the same pair.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 82, S0a52_ChallengeInfo, false);
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(10, 81, S0a51_BattlefieldInfo, false);
		EventDelegate.Add(Launch.OnClickReturn, OnReturn);
		PluginSingleton<GuildFinalMgr>.Instance.Send_QueryChallengeInfo();
		// The match type is read from the open GuildWarFinalWindow, so that window's instance must
		// exist at this point.
		PluginSingleton<GuildFinalMgr>.Instance.Send_QueryBattlefieldInfo(BaseWindowWrapper<GuildWarFinalWindow>.instance.matchTeamInfo.matchType);
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		// Draws from the data already cached; the replies to the queries redraw it when they
		// arrive.
		RefreshWnd();
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		EventDelegate.Remove(WindowManager.Instance.onUpdate, RefreshTime);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 82, S0a52_ChallengeInfo);
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(10, 81, S0a51_BattlefieldInfo);
		EventDelegate.Remove(Launch.OnClickReturn, OnReturn);
	}

	protected override void OnClose()
	{
		base.OnClose();
	}

	/// <summary>
	/// Requires guildBattleInfo from PrepareAttackGuild and the main window's battlefieldInfo. If
	/// no ranking entry is marked isSelf, the score and rank labels keep their previous text.
	/// </summary>
	private void RefreshWnd()
	{
		GuildBattlefield battlefieldInfo = BaseWindowWrapper<GuildWarFinalWindow>.instance.battlefieldInfo;
		List<ArenaOpponentInfo> allRank = battlefieldInfo.GetAllRank();
		for (int i = 0; i < allRank.Count; i++)
		{
			ArenaOpponentInfo arenaOpponentInfo = allRank[i];
			if (arenaOpponentInfo.isSelf)
			{
				score.text = arenaOpponentInfo.score.ToString();
				rank.text = arenaOpponentInfo.ranking.ToString();
				break;
			}
		}
		GuildWarRankInfo matchGuild = PluginSingleton<GuildFinalMgr>.Instance.matchInfo.GetMatchGuild(guildBattleInfo.guildId);
		guildName.text = matchGuild.name;
		GuildBattleInfo ownBattleInfo = null;
		// The own guild is whichever side of the battlefield carries the player's guild id, and
		// the attack side is checked first.
		if (battlefieldInfo.attackGuild.guildId == PluginSingleton<GuildMgr>.Instance.longGuildId)
		{
			ownBattleInfo = battlefieldInfo.attackGuild;
		}
		else if (battlefieldInfo.defendGuild.guildId == PluginSingleton<GuildMgr>.Instance.longGuildId)
		{
			ownBattleInfo = battlefieldInfo.defendGuild;
		}
		int multiCountLevel = ownBattleInfo.GetMultiCountLevel();
		// The level from GetMultiCountLevel picks the description level of the configured multi
		// skill, and a level of zero or less gives no text. The same variable is then reused for
		// the single level.
		string multiBuffText = ((multiCountLevel > 0) ? RefSkillInfo.GetRefSkillInfo(PluginSingleton<GeneralDefine>.Instance.GuildFinalMultiSkillID).GetSkillDesc(multiCountLevel) : string.Empty);
		multiCountLevel = ownBattleInfo.GetSingleCountLevel();
		string singleBuffText = ((multiCountLevel > 0) ? RefSkillInfo.GetRefSkillInfo(PluginSingleton<GeneralDefine>.Instance.GuildFinalSingleSkillID).GetSkillDesc(multiCountLevel) : string.Empty);
		// Both texts present give the single text, a newline, then the multi text. Only one
		// present gives that text alone. Neither present gives the GuildFinal_NoneSkill message.
		string separator = ((string.IsNullOrEmpty(multiBuffText) || string.IsNullOrEmpty(singleBuffText)) ? string.Empty : "\n");
		buffContent.text = ((string.IsNullOrEmpty(multiBuffText) && string.IsNullOrEmpty(singleBuffText)) ? GameMessage.GetLang("GuildFinal_NoneSkill") : (singleBuffText + separator + multiBuffText));
		teamView.SetGroupValue(PluginSingleton<CardTeamMgr>.Instance.arenaTeam);
		// The list shows the enemy guild's own ranking, not the battlefield-wide ranking used for
		// score and rank above.
		enemyList.RefreshListView(this.guildBattleInfo.GetAllRank());
	}

	/// <summary>
	/// Runs on every WindowManager onUpdate tick while the window is open, and on each
	/// challenge-info reply.
	/// </summary>
	private void RefreshTime()
	{
		// Seconds left until pvpCDTime. With 90.5 left, the countdown label shows and the tip
		// hides. At zero or below, the tip shows instead and PVPDueTimeCall runs, again on each
		// tick for as long as the cooldown stays expired.
		double totalSeconds = PluginSingleton<GuildFinalMgr>.Instance.pvpCDTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds;
		fightCD.gameObject.SetActive(totalSeconds > 0.0);
		fightTip.gameObject.SetActive(totalSeconds <= 0.0);
		if (totalSeconds <= 0.0)
		{
			EventDelegate.Execute(PluginSingleton<GuildFinalMgr>.Instance.PVPDueTimeCall);
		}
		else
		{
			fightCD.text = TimeUtil.SecondsToTime_Twe(totalSeconds);
		}
		// Shows wins over the configured challenge limit, for example 2/5.
		winTimes.text = string.Format("{0}/{1}", PluginSingleton<GuildFinalMgr>.Instance.winTimes, PluginSingleton<GeneralDefine>.Instance.GuildFinalPVPChallengeTime);
	}

	private void ViewPointRecord()
	{
		// The log window is opened before the request is sent, and that window registers its
		// record-list handler in its OnPreOpen.
		BaseWindowWrapper<GuildWarFinalLogWindow>.Open();
		PluginSingleton<GuildFinalMgr>.Instance.Send_PointFightRecords(BaseWindowWrapper<GuildWarFinalWindow>.instance.matchTeamInfo.matchType, guildBattleInfo.guildId);
	}

	private void S0a52_ChallengeInfo(CrystalNetClient.NetworkPacket _msg)
	{
		RefreshTime();
		RefreshWnd();
	}

	private void S0a51_BattlefieldInfo(CrystalNetClient.NetworkPacket _msg)
	{
		// Only a success result redraws the window; any other result leaves it as it was.
		S_GuildFinals_BattlefieldInfo.data packetData = _msg.GetPacketData<S_GuildFinals_BattlefieldInfo.data>();
		if (packetData.res == core.ProtoEnum.GeneralErrorResult._GamePlayResultSuccess)
		{
			RefreshWnd();
		}
	}

	/// <summary>
	/// Entry point for this window. It must run before opening, because RefreshWnd reads
	/// guildBattleInfo.
	/// </summary>
	public void PrepareAttackGuild(GuildBattleInfo _battleInfo)
	{
		guildBattleInfo = _battleInfo;
		WindowManager.Instance.OpenAndRecordAllOpen<GuildWarFinalEnemyPointWindow>(this);
	}

	/// <summary>
	/// Keeps a sorted copy of the row data and one EnemyPlayerGroup per index, bound to whichever
	/// row GameObject the wrap grid hands over.
	/// </summary>
	public class EnemyPlayerList
	{
		public UIPanel listPanel;

		public UIWrapItem wrapGrid;

		public string languageKey;

		private List<ArenaOpponentInfo> rankDatas = new List<ArenaOpponentInfo>();

		private List<EnemyPlayerGroup> rankListView = new List<EnemyPlayerGroup>();

		public void Init(UIPanel _panel, UIWrapItem _wrapGrid)
		{
			// A null panel logs an error and leaves wrapGrid unset and without an update hook.
			if (_panel == null)
			{
				Debug.LogError("列表panel不存在或查找层级错误");
				return;
			}
			listPanel = _panel;
			wrapGrid = _wrapGrid;
			wrapGrid.updateItem = UpdateScrollView;
		}

		public void RefreshListView(List<ArenaOpponentInfo> _rankDatas)
		{
			// The list is copied before sorting, so the caller's list keeps its order.
			rankDatas = new List<ArenaOpponentInfo>(_rankDatas);
			rankDatas.Sort(ArenaOpponentInfo.Sort);
			// The view list only grows. With 8 entries after 5, three groups are added; with 3
			// entries after 8, the extra groups stay but fall past allItemCount.
			for (int i = 0; i < _rankDatas.Count; i++)
			{
				if (i >= rankListView.Count)
				{
					EnemyPlayerGroup item = new EnemyPlayerGroup();
					rankListView.Add(item);
				}
			}
			wrapGrid.allItemCount = rankDatas.Count;
			wrapGrid.ResetPosition();
		}

		/// <summary>
		/// Indices at or past the data count are skipped. InitGroup runs on every bind, because the
		/// same index can arrive with a different recycled GameObject.
		/// </summary>
		private void UpdateScrollView(GameObject _item, int _oldIndex, int _curIndex)
		{
			if (_curIndex < rankDatas.Count)
			{
				EnemyPlayerGroup enemyPlayerGroup = rankListView[_curIndex];
				ArenaOpponentInfo groupData = rankDatas[_curIndex];
				enemyPlayerGroup.InitGroup(_item);
				enemyPlayerGroup.SetGroupValue(groupData);
			}
		}
	}

	public class EnemyPlayerGroup : UIGroup
	{
		private UILabelEx ranking;

		private UISprite sptRanking;

		private UILabelEx score;

		private UILabelEx fightPower;

		private UIButton challenge;

		private UIPlayerGroup playerGroup = new UIPlayerGroup();

		public override void InitGroup(GameObject _parent)
		{
			base.InitGroup(_parent);
			ranking = _parent.GetChildControl<UILabelEx>("Lbl_Ranking");
			sptRanking = _parent.GetChildControl<UISprite>("Lbl_Ranking/Spt_Ranking");
			playerGroup.InitGroup(_parent.GetChildControl<Transform>("Prefab_PlayerGroup").gameObject);
			score = _parent.GetChildControl<UILabelEx>("Lbl_Score");
			fightPower = _parent.GetChildControl<UILabelEx>("Lbl_FightPower");
			challenge = _parent.GetChildControl<UIButton>("Btn_Challenge");
			// Set is used instead of Add, so rebinding a recycled row keeps only one handler per
			// event.
			EventDelegate.Set(challenge.onClick, OnChallengeClick);
			EventDelegate.Set(playerGroup.groupButton.onPress, ViewOpponentTeam);
			EventDelegate.Set(playerGroup.groupButton.onRelease, HideTeamTips);
		}

		public void SetGroupValue(ArenaOpponentInfo _arenaInfo)
		{
			// sid holds the opponent's cid, or zero when there is no data, and the row is hidden
			// when the data is null.
			sid = ((_arenaInfo != null) ? _arenaInfo.cid : 0);
			parent.SetActive(_arenaInfo != null);
			if (_arenaInfo != null)
			{
				// Ranks 1 to 3 get empty text and the icon ArenaRankIcon indexed by rank. Rank 7
				// gets GetRankString(7) as text, and its sprite is set to ArenaRankBg and then
				// hidden by the last statement.
				ranking.text = ((_arenaInfo.ranking <= 3) ? string.Empty : GeneralDefine.GetRankString(_arenaInfo.ranking));
				RefIcon.SetSprite(sptRanking, (_arenaInfo.ranking <= 3) ? ArenaMgr.ArenaRankIcon[_arenaInfo.ranking] : "ArenaRankBg");
				playerGroup.SetGroupValue(_arenaInfo);
				// Clears the click handlers on the player button, leaving only the press and
				// release handlers set in InitGroup.
				playerGroup.groupButton.onClick.Clear();
				score.text = GameMessage.GetLang("TrailScore") + ":" + _arenaInfo.score;
				fightPower.text = GameMessage.GetLang("$Win_CardTeam_Power") + ":" + _arenaInfo.fightPower;
				// Enabled only if the cooldown had passed when this row was bound, so
				// OnChallengeClick checks the time again.
				challenge.isEnabled = PluginSingleton<GuildFinalMgr>.Instance.pvpCDTime <= PluginSingleton<VersionMgr>.Instance.Now;
				sptRanking.gameObject.SetActive(_arenaInfo.ranking <= 3);
			}
		}

		/// <summary>
		/// Shows the opponent's arena team while the player button is held. With cached team and
		/// arena data the tip appears at once. Otherwise the method queries the player and re-adds
		/// itself as a one-shot listener, so the check runs again when the info call fires.
		/// </summary>
		private void ViewOpponentTeam()
		{
			CardTeamData cardTeamData = Singleton<OtherPlayerMgr>.Instance.GetCardTeamData(playerGroup.playerInfo.serverId, sid, TeamType.Arena, true);
			ArenaInfo arenaInfo = Singleton<OtherPlayerMgr>.Instance.GetArenaInfo(playerGroup.playerInfo.serverId, sid);
			if (cardTeamData != null && arenaInfo != null)
			{
				Singleton<TeamToolTips>.Instance.ShowTeamTips(playerGroup.parent, UIWidget.Pivot.Top, cardTeamData, arenaInfo, false);
				return;
			}
			Singleton<OtherPlayerMgr>.Instance.Send_QueryOtherPlayerInfo(playerGroup.playerInfo.serverId, sid, TeamType.Arena);
			EventDelegate.Add(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, ViewOpponentTeam, true);
		}

		private void HideTeamTips()
		{
			Singleton<TeamToolTips>.Instance.HideToolTips();
			// Releasing the button before the reply arrives drops the pending listener, so no tip
			// appears after release.
			EventDelegate.Remove(Singleton<OtherPlayerMgr>.Instance.GetPlayerInfoCall, ViewOpponentTeam);
		}

		private void OnChallengeClick()
		{
			double totalSeconds = PluginSingleton<GuildFinalMgr>.Instance.pvpCDTime.Subtract(PluginSingleton<VersionMgr>.Instance.Now).TotalSeconds;
			if (totalSeconds <= 0.0)
			{
				// The target guild is read from the window's static instance, set by
				// PrepareAttackGuild. The opponent is identified by this row's server id and sid.
				Singleton<ArenaCombatMgr>.Instance.Send_BeginGuildFinalFight(instance.guildBattleInfo.guildId, playerGroup.playerInfo.serverId, sid);
			}
			else
			{
				GameMessage.ShowMessage("GuildFinal_LoseCD");
			}
		}
	}
}
