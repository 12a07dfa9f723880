/*
 * Builds both sides of an arena fight from card lists. Start first runs BaseDungeon.Start, then
 * fills the named spawn slots and counts units. It spawns the attack battle cards and then the
 * defend battle cards, one per frame, publishes both lineups, and waits for ReqClentFightPlot.
 * OnBeginFight then sets started, so BaseDungeon.Process runs, and sends StartBattle, which starts
 * the battle timer. When a unit is replaced, CreatLineup takes the next reserve card of that side
 * and spawns it at a friend slot. EndDungeon drops the ReqClentFightPlot handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using core;

public class BaseArenaDungeon : BaseDungeon {
	protected List<CardInfo> attackBattle;
	protected List<CardInfo> defendBattle;
	public RefGuildBuildingLevel attackBuff;
	protected List<CardInfo> attackLineup;
	protected List<CardInfo> defendLineup;
	public RefGuildBuildingLevel defenseBuff;

	/// <summary>
	/// These hold non-null battle plus lineup cards per side, filled by StatNumber.
	/// </summary>
	protected int attackNumber;
	protected int defendNumber;

	private string AttackerPos = "pos_101";
	private string DefenderPos = "pos_201";
	protected string AttackerGuardianPos = "attack_0";
	protected string DefenderGuardianPos = "defend_0";
	/// <summary>
	/// Arena spawn slots per stand type, four each, used front to back and removed as they are
	/// taken.
	/// </summary>
	protected Dictionary<StandType, List<string>> attackPosList = new Dictionary<StandType, List<string>>();
	protected Dictionary<StandType, List<string>> defendPosList = new Dictionary<StandType, List<string>>();
	/// <summary>
	/// Friend slots for reserves, indexed by CheerCard.data.No, so No 0 to 2 map to friend1 to
	/// friend3.
	/// </summary>
	private List<string> attackLineUpPosList = new List<string>();
	private List<string> defendLineUpPosList = new List<string>();
	protected List<CheerCard.data> attackReservePos = new List<CheerCard.data>();
	protected List<CheerCard.data> defendReservePos = new List<CheerCard.data>();

	public BaseArenaDungeon() {}
    /// <summary>
    /// The order matters: slots and counts must exist before CreatBattle runs, and the
    /// ReqClentFightPlot handler is registered only after every unit exists.
    /// </summary>
    public override IEnumerator Start() {
		yield return CoDelegator.Coroutine(base.Start());

		InitCreatPos();
		StatNumber();

		// Attackers are created before defenders, and each CreatBattle yields once per spawned
		// card.
		yield return CoDelegator.Coroutine(CreatBattle(attackBattle, FightGroupType.Attack));
		yield return CoDelegator.Coroutine(CreatBattle(defendBattle, FightGroupType.Defend));

		Send.SendMsg(SendType.UpdateLineup, attackLineup, defendLineup);

		if (Singleton<FocusActor>.Instance.Target != null) {
			playerFightObj = Singleton<ObjectControlMgr>.Instance.GetObject(Singleton<FocusActor>.Instance.Target.sid);
		}
		// This keeps Process idle until OnBeginFight, even if base.Start left started set.
		started = false;
		Send.RegisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
	}

	private void InitCreatPos() {
		// The listed order decides who stands where. Three Melee attackers take attack_2, attack_3
		// and then attack_1.
		string[] attack0 = new string[] { "attack_2", "attack_3", "attack_1", "attack_4" };
		attackPosList[StandType.Melee] = new List<string>(attack0);

		string[] attack1 = new string[] { "attack_6", "attack_7", "attack_5", "attack_8" };
		attackPosList[StandType.Lance] = new List<string>(attack1);

		string[] attack2 = new string[] { "attack_10", "attack_11", "attack_9", "attack_12" };
		attackPosList[StandType.Archor] = new List<string>(attack2);

		string[] attack3 = new string[] { "attack_14", "attack_15", "attack_13", "attack_16" };
		attackPosList[StandType.Magic] = new List<string>(attack3);

		string[] defend0 = new string[] { "defend_2", "defend_3", "defend_1", "defend_4" };
		defendPosList[StandType.Melee] = new List<string>(defend0);

		string[] defend1 = new string[] { "defend_6", "defend_7", "defend_5", "defend_8" };
		defendPosList[StandType.Lance] = new List<string>(defend1);

		string[] defend2 = new string[] { "defend_10", "defend_11", "defend_9", "defend_12" };
		defendPosList[StandType.Archor] = new List<string>(defend2);

		string[] defend3 = new string[] { "defend_14", "defend_15", "defend_13", "defend_16" };
		defendPosList[StandType.Magic] = new List<string>(defend3);

		attackLineUpPosList.Add("attack_friend1");
		attackLineUpPosList.Add("attack_friend2");
		attackLineUpPosList.Add("attack_friend3");

		defendLineUpPosList.Add("defend_friend1");
		defendLineUpPosList.Add("defend_friend2");
		defendLineUpPosList.Add("defend_friend3");
	}

	/// <summary>
	/// Only battle cards add to totalCreatNum, because only they are spawned during loading and
	/// counted by AddCreatProgress. Example: four non-null attack cards, two lineup cards and five
	/// defend cards give attackNumber 6 and totalCreatNum 9.
	/// </summary>
	protected virtual void StatNumber() {
		totalCreatNum = 0;
		attackNumber = 0;
		foreach (var cardInfo in attackBattle) {
			if (cardInfo != null) {
				attackNumber++;
				totalCreatNum++;
			}
		}

		foreach (var cardInfo in attackLineup) {
			if (cardInfo != null) {
				attackNumber++;
			}
		}

		defendNumber = 0;
		foreach (var cardInfo in defendBattle) {
			if (cardInfo != null) {
				defendNumber++;
				totalCreatNum++;
			}
		}

		foreach (var cardInfo in defendLineup) {
			if (cardInfo != null) {
				defendNumber++;
			}
		}	
	}

	/// <summary>
	/// Cards are spawned in list order, and teamIndex is the card's slot in that list. standId is
	/// the card's rank by StandID within its side.
	/// </summary>
	protected virtual IEnumerator CreatBattle(List<CardInfo> players, FightGroupType _groupType) {
		int LENGTH = players.Count;

		//先排序 站位按照生成顺序
		List<CardInfo> sortList = new List<CardInfo>(players.ToArray());
		// SortByStandId puts null entries last. StandIDs 30, 10 and 20 give standId 2, 0 and 1.
		sortList.Sort(BaseDungeon.SortByStandId);
		Dictionary<StandType, List<string>> creatPosList = _groupType == FightGroupType.Attack ? attackPosList : defendPosList;

		for (int teamIndex = 0; teamIndex < LENGTH; teamIndex ++) {
			CardInfo cardInfo = players[teamIndex];
			if (cardInfo == null) {
				continue;
			}
			// The card in slot 0 sets the side's team skill from its leader skill. Every card,
			// including later reserves, then reads that skill back.
			if (teamIndex == 0) {
				int getTeamSkillId = cardInfo.cardData.LeaderSkillID;
				Singleton<ObjectControlMgr>.Instance.SetTeamSkillId(_groupType, getTeamSkillId, cardInfo.leaderSkillLv);
			}
			int standId = sortList.IndexOf(cardInfo);
			int teamSkillId = Singleton<ObjectControlMgr>.Instance.GetTeamSkillId(_groupType);
			int teamSkillLv = Singleton<ObjectControlMgr>.Instance.GetTeamSkillLv(_groupType);
			PlayerFightObj fightObj = new PlayerFightObj();
			fightObj.InitFightType(_groupType);
			fightObj.Init(Singleton<SidCreatMgr>.Instance.GetSid(), _groupType, cardInfo, teamIndex, teamIndex == 0, standId, teamSkillId, teamSkillLv, _groupType == FightGroupType.Attack ? attackBuff : defenseBuff);
			((PlayerAI)fightObj.ai).autoCastSkill = true;
			((PlayerAI)fightObj.ai).autoSelect = true;
			((PlayerAI)fightObj.ai).needNotice = true;
			Vector3 creatPos, euler;
			// In arena mode each card takes the next free slot for its stand type. Otherwise all
			// cards of a side share one centre position, and GetStandPos spreads them by standId
			// at StandRadius.
			if (Singleton<DungeonMgr>.Instance.IsArena()) {
				fightObj.CreatPosName = creatPosList[cardInfo.cardData.StandType][0];
				creatPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(creatPosList[cardInfo.cardData.StandType][0]);
				euler = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, creatPosList[cardInfo.cardData.StandType][0]);
				creatPosList[cardInfo.cardData.StandType].RemoveAt(0);
			}
			else {
				fightObj.CreatPosName = _groupType == FightGroupType.Attack ? AttackerPos : DefenderPos;

				euler = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, fightObj.CreatPosName);
				Quaternion rotation = Quaternion.Euler(euler);
				Vector3 centerPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(fightObj.CreatPosName);
				creatPos = Singleton<ObjectControlMgr>.Instance.GetStandPos(centerPos, rotation, standId, PluginSingleton<GeneralDefine>.Instance.StandRadius);
			}
			// The object is registered before CreatObj and CreatModel are sent, so it is already
			// in ObjectControlMgr when those messages go out.
			Singleton<ObjectControlMgr>.Instance.AddObj(fightObj, _groupType, true);
			Send.SendMsg(SendType.CreatObj, fightObj.sid, fightObj.teamIndex, cardInfo, _groupType);
			Send.SendMsg(SendType.CreatModel, fightObj.sid, fightObj.cardId, fightObj.teamIndex, creatPos, _groupType, euler);
			BattleCreatHandle(fightObj);
			PlayerCreatHandle(fightObj);
			// This advances the loading bar, and creatComplete is set after the last battle card.
			AddCreatProgress();
			yield return null;
		}
	}

	protected virtual void BattleCreatHandle(PlayerFightObj fightObj) {
		// Only initial battle cards get EnergyArenaExtra. Reserves get LineUpInitialEnergy in
		// CreatLineup instead.
		fightObj.AddEnergy(PluginSingleton<GeneralDefine>.Instance.EnergyArenaExtra);
	}

	protected virtual void PlayerCreatHandle(PlayerFightObj fightObj) {
		// An ArenaExtraSkillId of 0 turns the extra skill off. Arena and ExchangeOut never get it.
		if (PluginSingleton<GeneralDefine>.Instance.ArenaExtraSkillId == 0) {
			return;
		}
		if (dungeonType == DungeonType.ExchangeOut || dungeonType == DungeonType.Arena) {
			return;
		}
		List<int> idList = new List<int>();
		List<int> lvList = new List<int>();
		idList.Add(PluginSingleton<GeneralDefine>.Instance.ArenaExtraSkillId);
		lvList.Add(1);
		// The extra skill is added at level 1, one id with one level.
		fightObj.skillInfoMng.AddSkillList(idList, lvList, false);
	}

	/// <summary>
	/// Takes the front reserve of the dead unit's side and removes it. An empty list means no
	/// replacement. A null entry is logged, and the next entry is tried by recursion until one is
	/// found or the list runs out.
	/// </summary>
	protected virtual void CreatLineup(BaseFightObj dieObj) {
		CardInfo cardInfo;
		if (dieObj.fightGroupType == FightGroupType.Attack && attackLineup.Count > 0) {
			cardInfo = attackLineup[0];
			attackLineup.RemoveAt(0);
		}
		else if (dieObj.fightGroupType == FightGroupType.Defend && defendLineup.Count > 0) {
			cardInfo = defendLineup[0];
			defendLineup.RemoveAt(0);
		}
		else {
			return;
		}

		if (cardInfo == null) {
			Debug.LogError("替补为空？？");
			CreatLineup(dieObj);
			return;
		}

		List<string> LineupPosList = dieObj.fightGroupType == FightGroupType.Attack ? attackLineUpPosList : defendLineUpPosList;
		List<CheerCard.data> LineupList = dieObj.fightGroupType == FightGroupType.Attack ? attackReservePos : defendReservePos;
		int teamSkillId = Singleton<ObjectControlMgr>.Instance.GetTeamSkillId(dieObj.fightGroupType);
		int teamSkillLv = Singleton<ObjectControlMgr>.Instance.GetTeamSkillLv(dieObj.fightGroupType);
		PlayerFightObj fightObj = new PlayerFightObj();
		fightObj.InitFightType(dieObj.fightGroupType);
		// The reserve takes over the dead unit's teamIndex and standIndex, is never leader, and
		// uses the side's current team skill.
		fightObj.Init(Singleton<SidCreatMgr>.Instance.GetSid(), dieObj.fightGroupType, cardInfo, ((PlayerFightObj)dieObj).teamIndex, false, ((PlayerFightObj)dieObj).standIndex, teamSkillId, teamSkillLv, dieObj.fightGroupType == FightGroupType.Attack ? attackBuff : defenseBuff);
		((PlayerAI)fightObj.ai).autoCastSkill = true;
		((PlayerAI)fightObj.ai).autoSelect = true;
		// When no CheerCard.data matches the card's sId, index 0 is used. A match with No 2 puts
		// the unit at the third friend slot.
		int LineupListIndex = 0; //无序转有序
		for (int i = 0; i < LineupList.Count; i ++) {
			if (LineupList[i].sId == cardInfo.sId) {
				LineupListIndex = LineupList[i].No;
			}
		}
		fightObj.CreatPosName = LineupPosList[LineupListIndex];
		Vector3 creatPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(fightObj.CreatPosName);
		Vector3 euler = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, fightObj.CreatPosName);
		Singleton<ObjectControlMgr>.Instance.AddObj(fightObj, dieObj.fightGroupType, true);
		// This is sent after the card is removed, so the display shows only the reserves still
		// waiting.
		Send.SendMsg(SendType.UpdateLineup, attackLineup, defendLineup);
		Send.SendMsg(SendType.CreatObj, fightObj.sid, fightObj.teamIndex, cardInfo, dieObj.fightGroupType);
		Send.SendMsg(SendType.CreatModel, fightObj.sid, fightObj.cardId, fightObj.teamIndex, creatPos, dieObj.fightGroupType, euler);
		// The team skill description is shown only for attacker reserves.
		if (fightObj.fightGroupType == FightGroupType.Attack) {
			Send.SendMsg(SendType.OnShowTeamSkillDesc, fightObj.sid, fightObj.TeamSkillDesc());
		}
		fightObj.AddEnergy(PluginSingleton<GeneralDefine>.Instance.LineUpInitialEnergy);
		//额外处理
		PlayerCreatHandle(fightObj);
		// This is sent last, after energy and the extra skill are applied, with HP truncated to
		// int.
		Send.SendMsg(SendType.ChangeCurHpValue, fightObj.sid, (int)fightObj.CurHP, (int)fightObj.MaxHP);
	}

	/// <summary>
	/// Subclasses that override this without calling base must unregister OnBeginFight themselves,
	/// as BarrierArenaDungeon does.
	/// </summary>
	protected override void EndDungeon() {
		base.EndDungeon();
		Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
	}

	protected void OnBeginFight(object[] _objs) {
		started = true;
		OrbitFollowCameraCtrl.inst.destDistance = PluginSingleton<GeneralDefine>.Instance.ArenaBattleCameraDistance;
		// The true value makes BaseDungeon.OnStartBattle turn on the limit timer.
		Send.SendMsg(SendType.StartBattle, true);
	}

	/// <summary>
	/// Returns the first non-null object in the attack list, cast to PlayerFightObj, or null when
	/// the list has none.
	/// </summary>
	protected PlayerFightObj GetWinObj() {
		foreach (var fightObj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values) {
			if (fightObj != null) {
				return (PlayerFightObj)fightObj;
			}
		}
		return null;
	}
}
