/*
 * Runs a world boss fight as a BossDungeon with one boss whose starting HP comes from the
 * constructor. Start registers a handler for the HP-attribute message, and both that message and
 * OverFightHandle end the fight by killing every attacker; OnEnd unregisters it. started stays
 * false after Start until BossDungeonStart, which also resets battleTime. UpdateBattleTime then
 * reports the remaining seconds against WorldBossOverLimit and, once WorldBossTotalTime is
 * reached, swaps the boss AI to a final command list a single time. Attackers get auto cast and
 * auto select, and heroes matching the weekly or daily picks gain extra skills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 世界Boss副本
/// </summary>
public class WorldBossDungeon : BossDungeon {
	/// <summary>
	/// Set once the final command list is installed, so the swap happens only once per fight.
	/// </summary>
	public bool isReplaceCommand = false;
	List<RefBossAI> finalCommandList = new List<RefBossAI>();

	public WorldBossDungeon(float _curBossHp)
		: base(_curBossHp, 1) {
		dungeonType = DungeonType.DT_WORLD_BOSS;
		// Loaded at construction and installed only when the total time runs out.
		finalCommandList = RefBossAI.GetBossAIList(1000);
		extraNum = 1;
	}

	/// <summary>
	/// 开始
	/// </summary>
	/// <returns></returns>
	public override IEnumerator Start() {
		yield return CoDelegator.Coroutine(base.Start());

		Send.RegisterMsg(SendType.CLT_ATTRIBUTE_HP, new BroadcastCallBack(OnKillPlayer));
		// Left false here; BossDungeonStart sets it to true.
		started = false;
	}

	/// <summary>
	/// 结束
	/// </summary>
	public override void OnEnd() {
		base.OnEnd();
		Send.UnregisterMsg(SendType.CLT_ATTRIBUTE_HP, new BroadcastCallBack(OnKillPlayer));
	}

	/// <summary>
	/// 获取bossId
	/// </summary>
	protected override void GetBossId() {
		RefWorldBoss _refBoss = RefWorldBoss.GetWorldBoss(dungeonId);
		bossId = _refBoss.BOSSID;
	}

	/// <summary>
	/// 创建Boss
	/// </summary>
	protected override void CreatBoss() {
		RefWorldBoss _refBoss = RefWorldBoss.GetWorldBoss(dungeonId);
		BossFightObj boss = new BossFightObj();
		boss.Init(Singleton<SidCreatMgr>.Instance.GetSid(), _refBoss.BOSSID);
		boss.isBoss = true;

		Vector3 bornPos = MobRefreshMgr.Instance.GetPosByID(dungeonId, (int)_refBoss.BossBirthPos);
		Vector3 bornEular = MobRefreshMgr.Instance.GetEularByID(dungeonId, (int)_refBoss.BossBirthPos);
		// The boss joins the defending side before its view is created.
		Singleton<ObjectControlMgr>.Instance.AddObj(boss, FightGroupType.Defend);

		Send.SendMsg(SendType.CreatViewMob, boss.sid, boss.cardId, bornPos, true, bornEular);

		// HP is raised to at least 1, so the boss spawns alive even if the remaining HP is 0; for
		// example, 0 or 0.5 becomes 1.
		curBossHp = Mathf.Max(curBossHp, 1);
		boss.CurHP = curBossHp;
		bossObj = boss;
	}

	/// <summary>
	/// 创建战斗队伍
	/// </summary>
	protected override IEnumerator CreatBattleTeam(List<CardInfo> players, FightGroupType _groupType) {
		yield return CoDelegator.Coroutine(base.CreatBattleTeam(players, _groupType));
		// Runs after the base team is built. Every attack-side object's AI is cast to PlayerAI and
		// set to auto cast and auto select.
		foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values) {
			((PlayerAI)obj.ai).autoCastSkill = true;
			((PlayerAI)obj.ai).autoSelect = true;
		}
	}

	protected override void AddDoubleDamage(BaseFightObj obj) {
		RefCard _data = RefCard.GetCardData(obj.cardId);

		// Without card data no extra skill is given. Otherwise a hero matches by card id or by
		// ConnectionID, and since the weekly and daily checks are independent, a hero matching
		// both gets both skills.
		if (_data == null) { return; }

		// 每周额外属性
		if (obj.cardId == Singleton<WorldBossMgr>.Instance.worldBossInfo.weeklyHeroRefId ||
			_data.ConnectionID == Singleton<WorldBossMgr>.Instance.worldBossInfo.weeklyHeroRefId) {
			int skillId = RefWorldBoss.GetWeeklySkillId(Singleton<WorldBossMgr>.Instance.worldBossInfo.weeklyHeroRefId);
			// 被动时添加技能且作用被动属性
			obj.skillInfoMng.AddOneSkill(skillId);
			obj.skillInfoMng.CreatBrithBuff(skillId, 1, false);
		}

		// 每天额外属性
		if (obj.cardId == Singleton<WorldBossMgr>.Instance.worldBossInfo.dailyHeroRefId_1 ||
			obj.cardId == Singleton<WorldBossMgr>.Instance.worldBossInfo.dailyHeroRefId_2 ||
			obj.cardId == Singleton<WorldBossMgr>.Instance.worldBossInfo.dailyHeroRefId_3 ||
			_data.ConnectionID == Singleton<WorldBossMgr>.Instance.worldBossInfo.dailyHeroRefId_1 ||
			_data.ConnectionID == Singleton<WorldBossMgr>.Instance.worldBossInfo.dailyHeroRefId_2 ||
			_data.ConnectionID == Singleton<WorldBossMgr>.Instance.worldBossInfo.dailyHeroRefId_3) {
			int skillId = RefWorldBoss.GetDailySkillId(Singleton<WorldBossMgr>.Instance.worldBossInfo.dailyHeroRefId_1);
			obj.skillInfoMng.AddOneSkill(skillId);
			obj.skillInfoMng.CreatBrithBuff(skillId, 1, false);
		}
	}

	/// <summary>
	/// The world boss fallen to this fight: today's boss is dead, so the win shows its end.
	/// </summary>
	protected override void CheckDefenderDie(BaseFightObj obj) {
		// isBossDead is set only for the boss and only before the fight has ended; normal defender
		// death handling runs in every case.
		if (obj == bossObj && !ended) {
			Singleton<WorldBossMgr>.Instance.worldBossInfo.isBossDead = true;
		}
		base.CheckDefenderDie(obj);
	}

	/// <summary>
	/// 发送胜利信息
	/// </summary>
	protected override void SendWinMsg() {
		if (bossObj == null) {
			Debug.LogError("bossObj is null");
			return;
		}

		// No message is sent from here; the end window's BackBoss is called only when the boss
		// died.
		if (Singleton<WorldBossMgr>.Instance.worldBossInfo.isBossDead) {
			BaseWindowWrapper<WorldBossEndWindow>.instance.BackBoss();
		}

		return;
	}

	/// <summary>
	/// 发送失败信息
	/// </summary>
	protected override void SendLostMsg() {
		if (bossObj == null) {
			Debug.LogError("bossObj is null");
			return;
		}

		// A loss opens the world boss end window.
		BaseWindowWrapper<WorldBossEndWindow>.Open();
	}

	/// <summary>
	/// 超时结束战斗
	/// </summary>
	public void OverFightHandle() {
		KillPlayer();
	}

	public override void BossDungeonStart() {
		base.BossDungeonStart();
		started = true;
		battleTime = 0;
	}

	public override void Process() {
		base.Process();
	}

	protected override void UpdateBattleTime() {
		// 战斗统计的时间与其他时间不一致，这里根据统计时间来
		base.UpdateBattleTime();
		// The countdown is sent while the elapsed whole seconds are within the limit. For example,
		// a limit of 60 with a battleTime of 45.7 casts to 45 and sends 15.
		if ((int)battleTime <= GeneralDefine.Instance.WorldBossOverLimit) {
			Send.SendMsg(SendType.OnChangeWorldBossOverLimit, GeneralDefine.Instance.WorldBossOverLimit - (int)battleTime);
		}
		// Once the total time is reached, the boss AI's commands are replaced by the final list,
		// guarded by isReplaceCommand.
		if (battleTime >= GeneralDefine.Instance.WorldBossTotalTime && !isReplaceCommand) {
			((BossAI)bossObj.ai).ReplaceCommand(finalCommandList);
			isReplaceCommand = true;
		}
	}

	void OnKillPlayer(object[] _objs) {
		KillPlayer();
	}

	/// <summary>
	/// 结束战斗，清空玩家血量
	/// </summary>
	void KillPlayer() {
		// Iterates a snapshot, so fighters added to attackObjList during the loop are not killed.
		List<BaseFightObj> tempList = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.attackObjList.Values);
		foreach (BaseFightObj tempObj in tempList) {
			AttackResultInfo result = new AttackResultInfo();
			// The hit is sent as a death whose value equals the remaining HP, and skills are
			// blocked, before HP is set to zero.
			result.result = AttackResult.DEAD;
			// HP is truncated here, so 12.7 HP is reported as 12.
			result.resultValue = (int)tempObj.CurHP;

			// 设置技能无法施放
			foreach (SkillActualInfo skillInfo in tempObj.skillInfoMng.skillActualInfoList.Values) {
				if (skillInfo != null) {
					skillInfo.CanCast = false;
				}
			}

			Send.SendMsg(SendType.OtherHurt, tempObj.sid, result, false);
			tempObj.CurHP = 0;
		}
	}
}
