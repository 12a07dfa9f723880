/*
 * Singleton that owns the current dungeon and the per-side damage tallies for one fight. Init
 * clears the tallies, registers handlers for model creation and hurt messages, makes nextDungeon
 * current and waits until it reports creatComplete; Clear unregisters them and ends the dungeon.
 * Creation messages add one DamageInfo per eligible fighter, keyed by sid, and hurt messages add
 * damage to the attacker's entry, so an entry must exist before damage is counted. The remaining
 * predicates sort CurDungeon.dungeonType into rules for input, effects, the leader panel, PvP
 * buffs and inter-server play.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using core;

public class DungeonMgr : Singleton<DungeonMgr> {

	private BaseDungeon curDungeon;
	/// <summary> 下一个副本  </summary>
	public BaseDungeon nextDungeon;
	/// <summary> 攻击方列表  </summary>
	public Dictionary<int, DamageInfo> attackerDamageList = new Dictionary<int, DamageInfo>();
	/// <summary> 防守方列表 </summary>
	public Dictionary<int, DamageInfo> defenderDamageList = new Dictionary<int, DamageInfo>();

	/// <summary> 当前副本 </summary>
	public BaseDungeon CurDungeon {
		get { return curDungeon;}
		set { curDungeon = value;}
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public IEnumerator Init() {
		attackerDamageList.Clear();
		defenderDamageList.Clear();
		Send.RegisterMsg(SendType.CreatModel, new BroadcastCallBack(OnCreatPlayer));
		Send.RegisterMsg(SendType.OtherHurt, new BroadcastCallBack(OnInjury));
		// nextDungeon must be set before Init, which consumes it and clears it.
		curDungeon = nextDungeon;
		nextDungeon = null;
		// Reset before starting so the loop below waits for this dungeon's creation to complete.
		curDungeon.creatComplete = false;
		yield return CoDelegator.Coroutine(curDungeon.Start());

		while(!curDungeon.creatComplete) {
			yield return null;
		}
	}

	/// <summary>
	/// 清空
	/// </summary>
	public void Clear() {
		Send.UnregisterMsg(SendType.CreatModel, new BroadcastCallBack(OnCreatPlayer));
		Send.UnregisterMsg(SendType.OtherHurt, new BroadcastCallBack(OnInjury));
		// The handlers are removed even when no dungeon is active.
		if (curDungeon == null)
			return;
		curDungeon.OnEnd();
		curDungeon = null;
	}

	/// <summary>
	/// 循环
	/// </summary>
	public void Process() {
		if (curDungeon != null) 
			curDungeon.Process();
	}

	/// <summary>
	/// 开启副本
	/// </summary>
	public void StartDungeon(int levelId) {
		RefLevel _level = RefLevel.GetRefLevel(levelId);
		if (_level == null) {
			Debug.LogError("无效的副本信息表："+ levelId);
			return;
		}
		AdventureType type = LevelMgr.Instance.GetLevelType(_level);

		// Only the adventure type picks the message; the level record is passed on unchanged.
		if (type == AdventureType.AT_ACTIVITY) {
			Send.SendMsg(SendType.CLT_ACTIVITY, _level);
		}
		else if (type == AdventureType.Elite) {
			Send.SendMsg((SendType)10, _level);
		}
		else {
			Send.SendMsg(SendType.CLT_STAGE, _level);
		}
	}

	/// <summary>
	/// 创建角色
	/// </summary>
	void OnCreatPlayer(object[] _objs) {
		// Reads the sid from slot 0, the card id from slot 1 and the group from slot 4; the other
		// slots are not used here.
		int sid = (int)_objs[0];
		int cardId = (int)_objs[1];
		FightGroupType fightGroupType = (FightGroupType)_objs[4];
		PlayerFightObj obj = (PlayerFightObj)Singleton<ObjectControlMgr>.Instance.GetObject(sid);
		if (obj == null)
			return;
		// Only player-role fighters with a stand index of 4 or less get restored state and a
		// damage entry.
		if (obj.standIndex > 4)
			return;
        if (obj.roleType != RoleType.Player)
            return;


		// In an endless dungeon entered from an activity, HP and rage are restored from tower
		// progress by matching card sId. A saved HP of -1 keeps the current HP, while rage is
		// always copied.
		if (typeof(EndlessDungeon).IsAssignableFrom(DungeonMgr.Instance.CurDungeon.GetType()) && ((EndlessDungeon)DungeonMgr.Instance.CurDungeon).entrance == TowerEntranceType.ACTIVITY) {
			List<EndlessCardInfo.data> list = ActivityTowerMgr.Instance.progressInfo.card;
			for (int i = 0; i < list.Count; i++) {
				if (list[i].sId == obj.cardInfo.sId) {
					if (list[i].cardHP != -1) {
						obj.CurHP = list[i].cardHP;
					}
					obj.CurEnergy = list[i].cardRage;
					break;
				}
			}
		}

		if (fightGroupType == FightGroupType.Attack) {
			// A repeated sid is logged and ignored, so the first entry is kept.
			if (attackerDamageList.ContainsKey(sid)) {
				Debug.LogError("重复的sid");
				return;
			}
			DamageInfo info = new DamageInfo();
			info.cardInfo = obj.cardInfo;
			info.attackerSid = sid;
			info.cardId = cardId;
			attackerDamageList.Add(sid, info);
		}
		else {
			if (defenderDamageList.ContainsKey(sid)) {
				Debug.LogError("重复的sid");
				return;
			}
			DamageInfo info = new DamageInfo();
			info.cardInfo = obj.cardInfo;
			info.attackerSid = sid;
			info.cardId = cardId;
			defenderDamageList.Add(sid, info);
		}
	}

	/// <summary>
	/// 造成伤害 
	/// </summary>
	void OnInjury(object[] _objs) {
		// Reads the result from slot 1. A summon's damage is credited to its owner by rewriting
		// attackerSid on the result object itself.
		AttackResultInfo _resultInfo = (AttackResultInfo)_objs[1];
		BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject(_resultInfo.attackerSid);
		if (obj == null)
			return;
		if (obj.roleType == RoleType.Summon)
		{  //召唤生物
			if (((SummonFightObj)obj).owenerObj == null) {
				Debug.LogError("主人已跪");
				return;
			}
			_resultInfo.attackerSid = ((SummonFightObj)obj).owenerObj.sid;
		}
		// If the target can't be found, the hit is still counted.
		BaseFightObj beAttackObj = Singleton<ObjectControlMgr>.Instance.GetObject(_resultInfo.beAttackSid);
		if (beAttackObj != null && beAttackObj.fightGroupType == obj.fightGroupType) {
			// 加血不统计＝_＝
			return;
		}
		// The side comes from the original attacker object, so a summon's hit lands in its own
		// side's list under its owner's sid. Hits from sids without an entry are dropped.
		if (obj.fightGroupType == FightGroupType.Attack) {
			if (attackerDamageList.ContainsKey(_resultInfo.attackerSid))
				attackerDamageList[_resultInfo.attackerSid].AddValue(_resultInfo.resultValue);
		}
		else {
			if (defenderDamageList.ContainsKey(_resultInfo.attackerSid))
				defenderDamageList[_resultInfo.attackerSid].AddValue(_resultInfo.resultValue);
		}
	}

	/// <summary>
	/// 通过sid获取伤害值
	/// </summary>
	/// <param name="sid"></param>
	/// <returns></returns>
	public float GetDamageValue(int sid) {
		// The attacker tally is returned if a sid is in both lists; an unknown sid gives 0.
		DamageInfo _info = null;
		if (attackerDamageList.ContainsKey(sid)) {
			_info = attackerDamageList[sid];
			return _info.resultValue;
		}
		else if (defenderDamageList.ContainsKey(sid)) {
			_info = defenderDamageList[sid];
			return _info.resultValue;
		}
		return 0;
	}

	/// <summary>
	/// 是否可以操作
	/// </summary>
	/// <returns></returns>
	public bool IsCanInput() {
		// Requires an active CurDungeon. The listed types block player input, and every other
		// type, including Normal, allows it.
		switch (DungeonMgr.Instance.CurDungeon.dungeonType) {
			case DungeonType.DT_CONTEND:
			case DungeonType.DT_CONTEND_INSET:
			case DungeonType.DT_CONTEND_REVENGE:
			case DungeonType.DT_CONTEND_REVENGE_INSET:
			case DungeonType.DT_VIP_BFIGHT:
			case DungeonType.DT_WORLD_BOSS:
            case DungeonType.DT_PROTECT_JINBI:
			case DungeonType.DT_TUJIAN:
			case DungeonType.DT_ABYSSS:
			case DungeonType.DT_ABYSSS_PREVIEW:
			case DungeonType.DT_IRONMAIDEN:
				return false;
			default:
				return true;
		}
	}

	/// <summary>
	/// 是否显示技能特效
	/// </summary>
	/// <returns></returns>
	public bool IsShowSkillEffect() {
		// Skill effects are hidden only for the listed types.
		switch (DungeonMgr.Instance.CurDungeon.dungeonType) {
			case DungeonType.DT_CONTEND:
			case DungeonType.DT_CONTEND_INSET:
			case DungeonType.DT_CONTEND_REVENGE:
			case DungeonType.DT_CONTEND_REVENGE_INSET:
			case DungeonType.DT_VIP_BFIGHT:
			case DungeonType.DT_ABYSSS:
			case DungeonType.DT_DARKSTREET:
			case DungeonType.DT_IRONMAIDEN:
			case DungeonType.DT_ABYSSS_PREVIEW:
				return false;
			default:
				return true;
		}
	}

	/// <summary>
	/// Same types as IsUsePvpBuff, except that Arena and DT_FRIEND are absent here.
	/// </summary>
	public bool IsArena() {
		switch (DungeonMgr.Instance.CurDungeon.dungeonType) {
			case DungeonType.DT_VIP_BFIGHT:
			case DungeonType.DT_IRONMAIDEN:
			case DungeonType.DT_ABYSSS_PREVIEW:
			case DungeonType.DT_ABYSSS:
			case DungeonType.DT_CONTEND:
			case DungeonType.DT_CONTEND_INSET:
			case DungeonType.DT_CONTEND_REVENGE:
			case DungeonType.DT_CONTEND_REVENGE_INSET:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// 是否显示队长推栏
	/// </summary>
	public bool IsShowLeader() {
		// Uses the same nine types as IsShowSkillEffect.
		switch (DungeonMgr.Instance.CurDungeon.dungeonType) {
			case DungeonType.DT_CONTEND:
			case DungeonType.DT_CONTEND_INSET:
			case DungeonType.DT_CONTEND_REVENGE:
			case DungeonType.DT_CONTEND_REVENGE_INSET:
			case DungeonType.DT_VIP_BFIGHT:
			case DungeonType.DT_DARKSTREET:
			case DungeonType.DT_IRONMAIDEN:
			case DungeonType.DT_ABYSSS_PREVIEW:
			case DungeonType.DT_ABYSSS:
				return false;
			default:
				return true;
		}
	}

	/// <summary>
	/// 是否使用pvp的buff
	/// </summary>
	public bool IsUsePvpBuff() {
		// This list is the IsArena list plus Arena and DT_FRIEND.
		switch (DungeonMgr.Instance.CurDungeon.dungeonType) {
			case DungeonType.DT_CONTEND:
			case DungeonType.DT_CONTEND_INSET:
			case DungeonType.DT_CONTEND_REVENGE:
			case DungeonType.DT_CONTEND_REVENGE_INSET:
			case DungeonType.Arena:
			case DungeonType.DT_VIP_BFIGHT:
			case DungeonType.DT_FRIEND:
			case DungeonType.DT_IRONMAIDEN:
			case DungeonType.DT_ABYSSS_PREVIEW:
			case DungeonType.DT_ABYSSS:
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Returns true only for the five listed types; all others fall out of the switch to false.
	/// </summary>
	public bool IsInterServer() {
		switch (DungeonMgr.Instance.CurDungeon.dungeonType) {
			case DungeonType.DT_IRONMAIDEN:
			case DungeonType.DT_ABYSSS_PREVIEW:
			case DungeonType.DT_ABYSSS:
			case DungeonType.DT_VIP_BFIGHT:
			case DungeonType.DT_CONTEND_REVENGE_INSET:
				return true;
		}
		return false;
	}

}
