/*
 * Team-picking screen for a balance arena attack: the player fills four battle slots and three
 * reserve slots from a scrolling card list, sees the opponent's lineup and ban card, then sends a
 * begin-fight request. Callers go through OpenTeamWindow(long, ...), which resets the manager's
 * attack team, looks up the opponent, fills the enemy views and opens the window. OnPreOpen then
 * registers the fight-response handler and rebuilds the slots from teamData. When opened that way,
 * teamData is the same object as the manager's myInfo.attackTeam, which CheckTeamMembers also
 * reads to gray out list cards.
 */
using System;
using System.Runtime.CompilerServices;
using c2g;
using core;
using core.ProtoEnum;
using CrystalNetClient;
using UnityEngine;

public class BalanceArenaAttackWindow : BaseWindowWrapper<BalanceArenaAttackWindow>
{
	public BalanceArenaAttackWindow() : base() { }
	/// <summary>
	/// Filter toggles in order: all cards, physical attack, magic attack, assist.
	/// </summary>
	private UIToggle[] toggleViewList = new UIToggle[4];
	private UIButton BtnFight;
	private UIButton btnGiveUp;
	/// <summary>
	/// Holds all seven player slots: indices 0–3 are battle slots and 4–6 are reserve slots,
	/// matching HeroGrid/Prefab_Hero1 to Prefab_Hero7. The fate lights in battleFateList use the
	/// same indices.
	/// </summary>
	private UITeamCardGroup[] battleListView = new UITeamCardGroup[7];
	private UIFateLightGroup[] battleFateList = new UIFateLightGroup[7];
	private UILabelEx[] buffListView = new UILabelEx[3];
	private WrapCardListViewer<UIBalanceArenaGroup> cardListView = new WrapCardListViewer<UIBalanceArenaGroup>();
	private CombatType curType;
	private UILabelEx captainSkill;
	public BalanceTeamData teamData;
	/// <summary>
	/// Indices 0–3 show enemy battle cards and 4–6 show enemy reserves; OnInitUIControlLogic
	/// creates groups only for indices 0 to 6.
	/// </summary>
	private UITeamCardGroup[] EnemyListView = new UITeamCardGroup[8];
	private UILabelEx enemyCaptainSkill;
	private BalanceTeamData enemyTeam;
	private UITeamCardGroup EnemyFobidView;
	/// <summary>
	/// Opponent id: the key into otherThreeTeamInfoList or the match against RevengeInfoList
	/// entries, and it is sent with the fight request.
	/// </summary>
	private long cid;
	private BalanceOpponentType type;

	protected override void OnInitUIControlLogic()
	{
		base.OnInitUIControlLogic();
		for (int index = 0; index < 4; ++index)
		{
			this.toggleViewList[index] = uiPrefab.GetChildControl<UIToggle>(string.Format("Type/Tge_{0}", index + 1));
		}
		this.captainSkill = uiPrefab.GetChildControl<UILabelEx>("HeroGrid/Prefab_Hero1/Spt_Crown/Lbl_TeamSkill");
		this.enemyCaptainSkill = uiPrefab.GetChildControl<UILabelEx>("AllEnemy/Prefab_Enemy1/Spt_Crown/Lbl_TeamSkill");
		this.BtnFight = uiPrefab.GetChildControl<UIButton>("Btn_SaveTeam");
		this.btnGiveUp = uiPrefab.GetChildControl<UIButton>("Btn_GiveUp");
		this.cardListView.Init(uiPrefab.GetChildControl<UIPanel>("UISv_HeroList/Panel"));
		this.cardListView.ItemClickEvent = new WrapCardListViewer<UIBalanceArenaGroup>.CardGroupNotify(this.AddCardToTeam);
		this.cardListView.ItemWrapEnterEvent = new WrapCardListViewer<UIBalanceArenaGroup>.CardGroupNotify(this.EnterListView);
		this.cardListView.ItemWrapOutEvent = new WrapCardListViewer<UIBalanceArenaGroup>.CardGroupNotify(this.OutListView);
		// onChange fires on both check and uncheck, so each handler sets the filter only when its
		// toggle becomes checked; otherwise unchecking the old toggle could overwrite the new
		// filter.
		EventDelegate.Add(this.toggleViewList[0].onChange, delegate()
		{
			if (this.toggleViewList[0].value)
			{
				this.cardListView.ToggleCombatType = CombatType.NONE;
			}
		});
		EventDelegate.Add(this.toggleViewList[1].onChange, delegate()
		{
			if (this.toggleViewList[1].value)
			{
				this.cardListView.ToggleCombatType = CombatType.PhyAttack;
			}
		});
		EventDelegate.Add(this.toggleViewList[2].onChange, delegate()
		{
			if (this.toggleViewList[2].value)
			{
				this.cardListView.ToggleCombatType = CombatType.MagAttack;
			}
		});
		EventDelegate.Add(this.toggleViewList[3].onChange, delegate()
		{
			if (this.toggleViewList[3].value)
			{
				this.cardListView.ToggleCombatType = CombatType.Assist;
			}
		});
		// The day and week settlement checks run before any team validation, so no fight is sent
		// during settlement. In the week case the prompt also closes the revenge window when that
		// was the source, then returns the arena window.
		EventDelegate.Set(this.BtnFight.onClick, delegate()
		{
			if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInDayAccount())
			{
				BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_DayBreak"), delegate
				{
					this.DoClose();
				}, null, false);
				return;
			}
			if (PluginSingleton<BalanceArenaMgr>.Instance.statue.IsInWeekAccount())
			{
				BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang("Balance_WeekBreak"), delegate
				{
					this.DoClose();
					if (this.type == BalanceOpponentType.Revenge)
					{
						BaseWindowWrapper<BalanceArenaRevengeWindow>.instance.DoClose();
					}
					BaseWindowWrapper<BalanceArenaWindow>.instance.OnReturn();
				}, null, false);
				return;
			}
			// The team data is updated before the fullness check and before the card id list is
			// read for the request.
			this.teamData.OnSetTeamData();
			if (!this.teamData.ISFullTeam())
			{
				GameMessage.ShowSystemNotice(GameMessage.GetLang("BalanceArenaTeamNotFull"), MessageWindowType.Text);
			}
			else
			{
				// The reply arrives as message (33, 6), which S2106_Balance_BeginFight handles.
				Singleton<ArenaCombatMgr>.Instance.Send_Balance_BeginFight((int)this.type, this.cid, this.teamData.OnGetBalanceCardIDList());
			}
		});
		EventDelegate.Set(this.btnGiveUp.onClick, new EventDelegate.Callback(this.OnReturn));
		// Each hero slot gets a card group and a fate light group built from its Lbl_Light child.
		for (int i = 0; i < 7; i++)
		{
			string path = string.Format("HeroGrid/Prefab_Hero{0}", i + 1);
			this.battleListView[i] = new UITeamCardGroup();
			this.battleListView[i].InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
			this.battleFateList[i] = new UIFateLightGroup();
			path = string.Format("HeroGrid/Prefab_Hero{0}/Lbl_Light", i + 1);
			this.battleFateList[i].InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
		}
		for (int i = 0; i < 3; i++)
		{
			string childPath = string.Format("HeroGrid/Lbl_Buff{0}", i + 1);
			this.buffListView[i] = uiPrefab.GetChildControl<UILabelEx>(childPath);
		}
		for (int i = 0; i < 7; i++)
		{
			this.EnemyListView[i] = new UITeamCardGroup();
			string path = string.Format("AllEnemy/Prefab_Enemy{0}", i + 1);
			this.EnemyListView[i].InitGroup(uiPrefab.GetChildControl<Transform>(path).gameObject);
		}
		this.EnemyFobidView = new UITeamCardGroup();
		this.EnemyFobidView.InitGroup(uiPrefab.GetChildControl<Transform>("AllEnemy/Prefab_EnemyBan").gameObject);
		this.subUIPanels.Add(this.cardListView.cardListPanel);
	}

	protected override void OnPreOpen()
	{
		base.OnPreOpen();
		// The handler is registered here and removed in OnPreClose, so fight replies are handled
		// only while this window is open.
		PluginSingleton<ProtolHandler>.Instance.RegisterHandler(33, 6, new ProtolHandler.NetMessageHandler(this.S2106_Balance_BeginFight), false);
		// RefreshTeam reads teamData, so OpenTeamWindow has to set it before the window opens.
		this.RefreshTeam();
	}

	protected override void OnPreClose()
	{
		base.OnPreClose();
		PluginSingleton<ProtolHandler>.Instance.UnregisterHandler(33, 6, new ProtolHandler.NetMessageHandler(this.S2106_Balance_BeginFight));
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		this.cardListView.cardListPanel.Update();
		this.cardListView.RefreshListView();
		// Checking the first toggle resets the list filter to all cards each time the window
		// opens.
		this.toggleViewList[0].value = true;
	}

	/// <summary>
	/// Only failed results are acted on here. The result enum's name is used as the language key
	/// for the message, and closing the prompt sends the player back to the arena window and
	/// re-requests the player's own info.
	/// </summary>
	private void S2106_Balance_BeginFight(NetworkPacket _msg)
	{
		S_Balance_BeginFight.data packetData = _msg.GetPacketData<S_Balance_BeginFight.data>();
		if (packetData.result != GeneralErrorResult.Succeed)
		{
			BaseWindowWrapper<SystemPromptWindow>.instance.OpenAndShowTooltip(GameMessage.GetLang(packetData.result.ToString()), delegate
			{
				this.DoClose();
				BaseWindowWrapper<BalanceArenaWindow>.instance.OnReturn();
				PluginSingleton<BalanceArenaMgr>.Instance.OnC2104_Balance_OwnInfo();
			}, null, false);
		}
	}

	/// <summary>
	/// Rebuilds every slot from teamData.balanceTeamList, which must have at least seven entries.
	/// Entries 0–3 go through SetBattleView and 4–6 through SetReserveView. A null group is passed,
	/// so no list checkmarks are set.
	/// </summary>
	private void RefreshTeam()
	{
		for (int i = 0, imax = 4; i != imax; ++i)
		{
			CardInfo card = this.teamData.balanceTeamList[i];
			if (card != null)
			{
				this.SetBattleView(i, card, null);
			}
			else
			{
				this.SetBattleView(i, null, null);
			}
		}
		for (int i = 4, imax = 7; i != imax; ++i)
		{
			CardInfo card = this.teamData.balanceTeamList[i];
			if (card != null)
			{
				this.SetReserveView(i, card, null);
			}
			else
			{
				this.SetReserveView(i, null, null);
			}
		}
	}

	/// <summary>
	/// Writes the card into the team record at _index, refreshes the fate lights, then fills or
	/// clears the slot. A filled slot gets a click callback that calls this method again with a
	/// null card, which removes it. When clearing, the old card's checkmark in the list is removed
	/// before the slot is emptied, because group.card is still the old card at that point.
	/// </summary>
	private void SetBattleView(int _index, CardInfo _card, UITeamCardGroup _group = null)
	{
		// The card is recorded first so that FreshFateView and CheckTeamMembers see the new
		// lineup.
		this.teamData.OnSetRecordTeamData(_index, _card);
		this.FreshFateView(_group);
		UITeamCardGroup group = this.battleListView[_index];
		if (_card != null)
		{
			if (_group != null)
			{
				_group.SetCheckSprite("SelectIcon");
			}
			group.SetCardGroupValue(_card);
			group.SetTeamType(this.teamData.type);
			group.SetOnClickCall(delegate
			{
				this.SetBattleView(_index, null, null);
			}, false);
		}
		else if (group != null)
		{
			this.cardListView.SetCheckSpriteByID(group.card, string.Empty);
			group.SetCardGroupValue(null);
		}
		this.battleListView[_index] = group;
		this.CheckTeamMembers();
		// Only battle slots refresh the captain text, because the leader is recordBattle[0].
		this.RefreshTeamLeaderDesc();
	}

	/// <summary>
	/// Works like SetBattleView for reserve indices 4–6. In addition it recomputes the HP, attack
	/// and defense bonus labels, and it does not touch the captain text.
	/// </summary>
	private void SetReserveView(int _index, CardInfo _card, UITeamCardGroup _group = null)
	{
		this.teamData.OnSetRecordTeamData(_index, _card);
		this.FreshFateView(_group);
		// "F0" rounds to a whole number; for example, 12.6 is shown as "13".
		this.buffListView[0].text = GameMessage.GetLang("Life") + " " + this.teamData.AdditionHP().ToString("F0");
		this.buffListView[1].text = GameMessage.GetLang("Attack1") + " " + this.teamData.AdditionATK().ToString("F0");
		this.buffListView[2].text = GameMessage.GetLang("Defend") + " " + this.teamData.AdditionDEF().ToString("F0");
		UITeamCardGroup group = this.battleListView[_index];
		if (_card != null)
		{
			if (_group != null)
			{
				_group.SetCheckSprite("SelectIcon");
			}
			group.SetCardGroupValue(_card);
			group.SetTeamType(this.teamData.type);
			group.SetOnClickCall(delegate
			{
				this.SetReserveView(_index, null, null);
			}, false);
		}
		else if (group != null)
		{
			this.cardListView.SetCheckSpriteByID(group.card, string.Empty);
			group.SetCardGroupValue(null);
		}
		this.battleListView[_index] = group;
		this.CheckTeamMembers();
	}

	/// <summary>
	/// Light i shows recordBattle[i] for i from 0 to 3, and lights 4–6 show recordReserve[0..2].
	/// This requires at least four battle records and three reserve records. _addCard is passed to
	/// every light along with teamData.
	/// </summary>
	private void FreshFateView(UIBaseCardGroup _addCard)
	{
		for (int i = 0; i != 4; ++i)
		{
			CardInfo card = this.teamData.recordBattle[i];
			this.battleFateList[i].SetCardGroupValue(card, _addCard, this.teamData);
		}
		for (int i = 0; i != 3; ++i)
		{
			CardInfo card = this.teamData.recordReserve[i];
			int index = i + 4;
			this.battleFateList[index].SetCardGroupValue(card, _addCard, this.teamData);
		}
		this.CheckTeamMembers();
	}

	private void CheckTeamMembers()
	{
		// Only list items currently in view (FirstItemIndex up to, but not including,
		// LastItemIndex) are restyled. A card turns gray if its BalanceArenaTeamfreeId matches any
		// non-null card in the manager's attack team, or if IsCanNotSelect rejects it.
		// AddCardToTeam later reads that gray color to refuse the card.
		for (int i = this.cardListView.wrapGrid.FirstItemIndex; i < this.cardListView.wrapGrid.LastItemIndex; i++)
		{
			UIBalanceArenaGroup cardGroup = this.cardListView.wrapCardList[i];
			bool isNeedGre = false;
			for (int j = 0; j < PluginSingleton<BalanceArenaMgr>.Instance.myInfo.attackTeam.balanceTeamList.Count; j++)
			{
				if (PluginSingleton<BalanceArenaMgr>.Instance.myInfo.attackTeam.balanceTeamList[j] != null && PluginSingleton<BalanceArenaMgr>.Instance.myInfo.attackTeam.balanceTeamList[j].BalanceArenaTeamfreeId == cardGroup.balanceCardInfo.BalanceArenaTeamfreeId)
				{
					isNeedGre = true;
				}
			}
			if (isNeedGre || PluginSingleton<BalanceArenaMgr>.Instance.myInfo.attackTeam.IsCanNotSelect(cardGroup.balanceCardInfo))
			{
				cardGroup.portraitSprite.color = Color.gray;
			}
			else
			{
				cardGroup.portraitSprite.color = Color.white;
			}
			cardGroup.toggleFate.value = this.teamData.CheckWillOpenFate(cardGroup.card);
		}
		// Fight is enabled only when the second-to-last record entry is filled; with seven
		// entries, that is index 5.
		this.BtnFight.isEnabled = ((object)this.teamData.recordBalanceTeamList[this.teamData.recordBalanceTeamList.Count - 2] != null);
	}

	/// <summary>
	/// Shows the first battle card's leader skill at its leaderSkillLv, or clears the text when
	/// there is no leader or no skill. If the friend leader feature is on and the team holds a
	/// friend mercenary card with a different card ID and a valid leader skill, both descriptions
	/// are shown on two labelled lines.
	/// </summary>
	private void RefreshTeamLeaderDesc()
	{
		if (this.teamData.recordBattle.Count == 0)
		{
			this.captainSkill.text = string.Empty;
			return;
		}
		CardInfo cardInfo = this.teamData.recordBattle[0];
		if (cardInfo == null)
		{
			this.captainSkill.text = string.Empty;
			return;
		}
		RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo(cardInfo.cardData.LeaderSkillID);
		this.captainSkill.text = ((refSkillInfo == null) ? string.Empty : refSkillInfo.GetSkillDesc(cardInfo.leaderSkillLv));
		if (!PluginSingleton<VersionMgr>.Instance.CanOpenFriendLeader)
		{
			return;
		}
		FriendMercenaryCard friendMercenaryCard = this.teamData.IsExistFriendCard();
		if (friendMercenaryCard == null)
		{
			return;
		}
		// If the friend card is itself the leader, only the single description is kept.
		if (cardInfo.cardData.ID == (friendMercenaryCard as CardInfo).cardData.ID)
		{
			return;
		}
		RefCard cardData = (friendMercenaryCard as CardInfo).cardData;
		if (cardData == null)
		{
			return;
		}
		RefSkillInfo refSkillInfo2 = RefSkillInfo.GetRefSkillInfo(cardData.LeaderSkillID);
		if (refSkillInfo2 == null)
		{
			return;
		}
		this.captainSkill.text = GameMessage.GetLang("$Win_CardTeam_LeaderSkill") + " " + this.captainSkill.text + "\n" + GameMessage.GetLang("FriendLeaderDesc") + " " + refSkillInfo2.GetSkillDesc((friendMercenaryCard as CardInfo).leaderSkillLv);
	}

	/// <summary>
	/// Handles a click on a list card. First, any "new" marker is cleared and saved. If the card
	/// already sits in a slot (matched by sid), it is removed. Otherwise the card is rejected on a
	/// duplicate ref ID, a gray portrait or a ban mark. If it passes, it goes into the first empty
	/// battle slot, then the first empty reserve slot. When all seven slots are full, nothing
	/// happens.
	/// </summary>
	private void AddCardToTeam(UIBalanceArenaGroup _cardGroup, CardInfo _card, int _index)
	{
		if (_cardGroup.sptNew.gameObject.activeSelf)
		{
			// Seen ids are appended to a comma-separated string, saved under a key suffixed with
			// the player id, and also added to a dictionary whose ContainsKey check prevents
			// duplicate keys.
			PluginSingleton<BalanceArenaMgr>.Instance.newUnLockIdString += _cardGroup.card.BalanceArenaTeamfreeId + ",";
			if (!PluginSingleton<BalanceArenaMgr>.Instance.NewUnLockCardBalanceIDList.ContainsKey(_cardGroup.card.BalanceArenaTeamfreeId))
			{
				PluginSingleton<BalanceArenaMgr>.Instance.NewUnLockCardBalanceIDList.Add(_cardGroup.card.BalanceArenaTeamfreeId, _cardGroup.card.BalanceArenaTeamfreeId);
			}
			LocalSave.SetString("BalanceUnlockId" + PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id, PluginSingleton<BalanceArenaMgr>.Instance.newUnLockIdString);
			_cardGroup.sptNew.gameObject.SetActive(false);
		}
		for (int i = 0; i != 4; ++i)
		{
			// A sid of 0 marks an empty slot.
			if (this.battleListView[i].sid != 0L && this.battleListView[i].sid == _card.sId)
			{
				this.SetBattleView(i, null, null);
				return;
			}
		}
		for (int i = 0, imax = 3; i != imax; ++i)
		{
			if (this.battleListView[i + 4].sid != 0L && this.battleListView[i + 4].sid == _card.sId)
			{
				this.SetReserveView(i + 4, null, null);
				return;
			}
		}
		// The duplicate check runs after the removal loops, so clicking a card that is already
		// placed removes it instead of showing the same-card warning.
		if (this.teamData.IsExistTeamByRefID(_card.cardData.ID))
		{
			GameMessage.ShowMessage("WaringSameCard", new object[0]);
			return;
		}
		if (_cardGroup.portraitSprite.color == Color.gray || _cardGroup.sptBan.activeSelf)
		{
			return;
		}
		for (int i = 0; i != 4; ++i)
		{
			if (this.battleListView[i].sid == 0L)
			{
				this.SetBattleView(i, _card, _cardGroup);
				return;
			}
		}
		for (int i = 0, imax = 3; i != imax; ++i)
		{
			if (this.battleListView[i + 4].sid == 0L)
			{
				this.SetReserveView(i + 4, _card, _cardGroup);
				return;
			}
		}
	}

	private void EnterListView(UIBalanceArenaGroup _group, CardInfo _card, int _index)
	{
	}

	private void OutListView(UIBalanceArenaGroup _group, CardInfo _card, int _index)
	{
	}

	/// <summary>
	/// Starts every attack with a fresh, empty BalanceTeamData on the manager. An opponent of type
	/// Owen is read from otherThreeTeamInfoList indexed by cid. Other types scan RevengeInfoList,
	/// and the last entry with a matching cid wins. If no opponent is found, an error is logged and
	/// the window is not opened.
	/// </summary>
	public void OpenTeamWindow(long _cid, BalanceOpponentType _type = BalanceOpponentType.Owen)
	{
		PluginSingleton<BalanceArenaMgr>.Instance.myInfo.attackTeam = new BalanceTeamData();
		this.teamData = PluginSingleton<BalanceArenaMgr>.Instance.myInfo.attackTeam;
		this.cid = _cid;
		this.cardListView.viewCardType = OwnCardType.BalanceArenaAtkMAP;
		this.type = _type;
		BalanceArenaInfo info = null;
		if (_type == BalanceOpponentType.Owen)
		{
			info = PluginSingleton<BalanceArenaMgr>.Instance.otherThreeTeamInfoList[_cid];
		}
		else
		{
			for (int i = 0; i < PluginSingleton<BalanceArenaMgr>.Instance.RevengeInfoList.Count; i++)
			{
				if (PluginSingleton<BalanceArenaMgr>.Instance.RevengeInfoList[i].cid == this.cid)
				{
					info = PluginSingleton<BalanceArenaMgr>.Instance.RevengeInfoList[i];
				}
			}
		}
		if (info == null)
		{
			Debug.LogError("找不到对方队伍，cid为" + this.cid);
			return;
		}
		this.enemyTeam = info.defendTeam;
		this.RefreshEnemyTeam(this.enemyTeam);
		// The opponent info is stored on the manager before the window opens.
		PluginSingleton<BalanceArenaMgr>.Instance.enemyInfo = info;
		this.OpenTeamWindow(this.teamData, null);
	}

	/// <summary>
	/// Sets the team and the list filter predicate, where null means no filter, then opens this
	/// window through WindowManager.
	/// </summary>
	public void OpenTeamWindow(BalanceTeamData _teamData, Predicate<CardInfo> _predicate = null)
	{
		this.teamData = _teamData;
		this.cardListView.Predicate = _predicate;
		WindowManager.Instance.OpenAndRecordAllOpen<BalanceArenaAttackWindow>(new BaseWindow[]
		{
			BaseWindowWrapper<BalanceArenaAttackWindow>.instance
		});
	}

	/// <summary>
	/// Enemy battle cards fill views 0 onward and reserve cards fill views 4 onward; the ban view
	/// shows forbidCard. Reading recordBattle[0] for the captain skill requires at least one battle
	/// record.
	/// </summary>
	private void RefreshEnemyTeam(BalanceTeamData enemyTeamData)
	{
		for (int i = 0; i < enemyTeamData.recordBattle.Count; i++)
		{
			CardInfo cardInfo = enemyTeamData.recordBattle[i];
			this.EnemyListView[i].SetCardGroupValue(cardInfo);
			this.EnemyListView[i].SetTeamType(TeamType.Balance);
		}
		for (int i = 0; i < enemyTeamData.recordReserve.Count; i++)
		{
			CardInfo cardInfo = enemyTeamData.recordReserve[i];
			this.EnemyListView[i + 4].SetCardGroupValue(cardInfo);
			this.EnemyListView[i + 4].SetTeamType(TeamType.Balance);
		}
		this.EnemyFobidView.SetCardGroupValue(enemyTeamData.forbidCard);
		CardInfo cardInfo2 = enemyTeamData.recordBattle[0];
		if (cardInfo2 == null)
		{
			this.enemyCaptainSkill.text = string.Empty;
			return;
		}
		RefSkillInfo refSkillInfo = RefSkillInfo.GetRefSkillInfo(cardInfo2.cardData.LeaderSkillID);
		this.enemyCaptainSkill.text = ((refSkillInfo == null) ? string.Empty : refSkillInfo.GetSkillDesc(cardInfo2.leaderSkillLv));
	}
}
