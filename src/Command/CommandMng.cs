/*
 * Concrete fight commands that run from an actor's command queue: Start sets actor flags such as
 * InAttack, InMove or inNotice and sends view messages, Tick reports when the command is finished,
 * and End or Cancel undo what Start set. Attack and AttackInPos finish once InAttack is false and
 * the skill's untimed check is over. Attack also ends on a target that has been gone for a while,
 * or on a view stuck in idle or injury. Move and its three speed-up subclasses finish when InMove
 * is cleared, and the subclasses send a speed of 1 again on End and Cancel. PreAttack and Stop
 * wait on time, while Victory and Dead do their work in Start and end on the first Tick.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Command {
	public class Attack : Command.Detail.CommandBase {
		private const float CheckAttackStateInterval = 2.0f;
		BaseFightObj target;
		int skillId;
		/// <summary>
		/// Time at which Tick first saw the target missing or dead; 0 means it has not been seen
		/// yet.
		/// </summary>
		float protectStartTime;
		// 计时，检查攻击状态，为了防止idle状态卡住
		float lastAttackStateCheckTime;

		/// <summary>
		/// Seconds the command keeps waiting after the target is gone before it ends.
		/// </summary>
		private const float protectTime = 1.0f;

		public Attack(int _skillId, BaseFightObj _target) {
			target = _target;
			skillId = _skillId;
			protectStartTime = 0;
		}
		public override void Start() {
			// With no live target nothing is cast and InAttack is cleared. Tick's protect timer
			// then ends the command after protectTime, once no untimed check is running.
			if (target == null || (target != null && target.IsDeath())) {
				actor.InAttack = false;
				return;
			}

			actor.ai.AddCount();
			protectStartTime = 0;
			lastAttackStateCheckTime = Time.time;
			RefSkillInfo refSkill = RefSkillInfo.GetRefSkillInfo(skillId);
			// The table cast distance is divided by 100 and scaled before GetRealCastDistance
			// adjusts it for the target, plus a 0.1 margin. For example, a CastDistance of 300
			// with a factor of 1 passes 3.0.
			float distance = Singleton<ObjectControlMgr>.Instance.GetRealCastDistance(target, refSkill.CastDistance / 100f * GeneralDefine.Instance.FixCastDisFactor);
			distance += 0.1f;
			// When out of range, nothing is cast and InAttack keeps its old value. Tick then ends
			// the command at once unless InAttack or the untimed check is already set.
			if (!SkillUtility.WithinTheRange(actor.position, target.position, distance))
				return;
			// Only a leader of the attack side in a Normal dungeon outlines and locks a defending
			// target. The cast to PlayerFightObj is reached only after the first two tests pass.
			if (actor.fightGroupType == FightGroupType.Attack && DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Normal && ((PlayerFightObj)actor).IsLeader) {
				BaseFightObj monsterObj = Singleton<ObjectControlMgr>.Instance.GetObject(target.sid);
				BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject(target.sid);
				if (obj != null && monsterObj != null && target.fightGroupType == FightGroupType.Defend) {
					ActorProjectorMgr.SetTargetOutLine(obj);
					ActorProjectorMgr.SetTargetLock(obj);
				}
			}
			actor.InAttack = true;
			// Skipped when the positions are equal, because the flattened look direction would
			// then be zero.
			if (target.position != actor.position)
				Send.SendMsg(SendType.OnSetRotation, actor.sid, Quaternion.LookRotation(target.position.SetY(0) - actor.position.SetY(0)));
			actor.DoAttack(target, skillId);
			actor.attackCount++;
		}
		public override bool Tick() {
			if (target == null || (target != null && target.IsDeath())) {
				if (!actor.skillInfoMng.inUntimeCheck) {
					// The timer starts on the first Tick that sees the target gone and is not
					// reset later. For example, a target found dead at 10.0 ends the command on
					// the first Tick after 11.0.
					if (protectStartTime == 0)
						protectStartTime = Time.time;
					if (Time.time - protectStartTime > protectTime) {
						actor.InAttack = false;
						return true;
					}
				}
			}
			// Every CheckAttackStateInterval seconds the view is checked. An idle or injured view
			// with no untimed check running ends the command even if InAttack is still true.
			if (Time.time - lastAttackStateCheckTime > CheckAttackStateInterval) {
				lastAttackStateCheckTime = Time.time;
				BaseObject obj = Singleton<ObjectViewMgr>.Instance.GetObject(actor.sid);
				if (obj != null) {
					if (obj.actorView.GetIsInIdle() || obj.actorView.GetIsInInjury()) {
						if (!actor.skillInfoMng.inUntimeCheck) {
							actor.InAttack = false;
							return true;
						}
					}
				}
			}
			// Normal completion: InAttack must be cleared elsewhere, and any untimed check must be
			// over.
			return (!actor.InAttack && !actor.skillInfoMng.inUntimeCheck);
		}

		public override void Cancel() {
			if (actor != null && actor.InAttack) {
				actor.InAttack = false;
			}
		}
	}

	public class AttackInPos : Command.Detail.CommandBase {
		Vector3 castPos;
		int skillId;
		AttackType attackType;
		public AttackInPos(int _skillId, Vector3 _castPos, AttackType _attackType) {
			castPos = _castPos;
			skillId = _skillId;
			attackType = _attackType;
		}
		public override void Start() {
			// No range check is made here; InAttack is set before the cast, so the command waits
			// until it is cleared again.
			actor.InAttack = true;
			actor.ai.AddCount();
			if (castPos != actor.position)
				Send.SendMsg(SendType.OnSetRotation, actor.sid, Quaternion.LookRotation(castPos.SetY(0) - actor.position.SetY(0)));
			actor.skillInfoMng.CastSkillInPos(castPos, skillId, attackType);
		}
		public override bool Tick() {
			return !actor.InAttack && !actor.skillInfoMng.inUntimeCheck;
		}

		public override void Cancel() {
			if (actor != null && actor.InAttack) {
				actor.InAttack = false;
			}
		}
	}

	public class PreAttack : Command.Detail.CommandBase {
		AttackType preAttackType;
		float preTime;
		float cumulativeTime;
		string effectName;
		string alertEffectName;
		AlertEffectPos alertEffectPos;
		float alertEffectScale;
		Vector3 prePos;
		bool inStop;
		string skillAudio;

		public PreAttack(AttackType _preAttackType,
				  float _preTime,
				  string _effectName,
				  string _alertEffectName,
				  AlertEffectPos _alertEffectPos,
				  float _alertEffectScale,
				  Vector3 _prePos,
				  string _skillAudio) {
			preAttackType = _preAttackType;
			preTime = _preTime;
			cumulativeTime = 0;
			effectName = _effectName;
			alertEffectName = _alertEffectName;
			alertEffectPos = _alertEffectPos;
			alertEffectScale = _alertEffectScale;
			prePos = _prePos;
			skillAudio = _skillAudio;
		}

		public override void Start() {
			if (prePos != actor.position)
				Send.SendMsg(SendType.OnSetRotation, actor.sid, Quaternion.LookRotation(prePos.SetY(0) - actor.position.SetY(0)));
			// Only DUANXING maps to DUANXING_ATTACK; every other attack type uses the
			// YUANXING_ATTACK state.
			StateName attackState = preAttackType == AttackType.DUANXING ? StateName.DUANXING_ATTACK : StateName.YUANXING_ATTACK;
			Send.SendMsg(SendType.FIGHT_PREATTACK_MARK,
				actor.sid,
				attackState,
				effectName,
				alertEffectName,
				alertEffectPos,
				alertEffectScale,
				prePos);
			if (!string.IsNullOrEmpty(skillAudio)) {
				SoundManager.instance.PlaySceneSound(skillAudio);
			}
			inStop = true;
		}


		public override bool Tick() {
			cumulativeTime += Time.deltaTime;
			// Completion comes on the first Tick where the summed deltaTime passes preTime. For
			// example, with preTime 0.5 and 0.2-second frames, the sums are 0.2, 0.4 and 0.6, so
			// the third Tick ends it.
			if (cumulativeTime > preTime) {
				inStop = false;
			}
			return !inStop;
		}

		public override void End() {
			// Only End sends FIGHT_PREATTACK_END with the alert effect name; this class has no
			// Cancel override.
			Send.SendMsg(SendType.FIGHT_PREATTACK_END, actor.sid, alertEffectName);
		}
	}

	public class Move : Command.Detail.CommandBase {
		protected Vector3 dest;
		float stopDis;
		int trackSid;
		bool needDoCancel;
		bool changePositionByStandId;
		public Move(Vector3 _dest, float _stopDis = 0, int _trackSid = 0, bool _needDoCancel = true, bool _changePositionByStandId = false) {
			dest = _dest;
			// The stop distance never falls below MinMoveStopDistance, so a requested 0 becomes
			// that minimum.
			stopDis = Mathf.Max(_stopDis, GeneralDefine.Instance.MinMoveStopDistance);
			trackSid = _trackSid;
			needDoCancel = _needDoCancel;
			changePositionByStandId = _changePositionByStandId;
		}
		public override void Start() {
			// A controlled or imprisoned actor gets no move message and InMove is left as it was,
			// so Tick ends the command as soon as InMove is false.
			if (actor.InBeControlled || actor.InImprisonment)
				return;
			actor.ai.moveToTargetSid = trackSid;
			actor.InMove = true;
			Send.SendMsg(SendType.OnMoveTo, actor.sid, dest, stopDis, trackSid, changePositionByStandId);
		}
		public override bool Tick() {
			// Control ends the command at once, whether or not the actor is still marked as
			// moving.
			if (actor.InBeControlled)
				return true;
			else
				return !actor.InMove;
		}

		public override void End() {
			base.End();
			// For a player whose AI does not auto-select, the attack target is dropped when the
			// move completes.
			if (actor is PlayerFightObj) {
				if (!((PlayerAI)actor.ai).autoSelect) {
					actor.ai.attackTarget = null;
				}
			}
		}

		public override void Cancel() {
			// The stop message is sent only if the move is still in progress and the command was
			// built with needDoCancel.
			if (actor != null && actor.InMove && needDoCancel) {
				actor.InMove = false;
				Send.SendMsg(SendType.OnStopMove, actor.sid);
			}
		}
	}

	public class FixedTimeMove : Move {
		float totalDistance;
		float speedUpRate;

		public FixedTimeMove(Vector3 _dest, float _totalDistance, float _stopDis = 0, int _trackSid = 0, bool _needDoCancel = true, bool _changePositionByStandId = false)
			: base(_dest, _stopDis, _trackSid, _needDoCancel, _changePositionByStandId) {
			totalDistance = _totalDistance;
		}

		public override void Start() {
			base.Start();
			// The rate is the remaining distance over totalDistance, clamped between 1 and
			// AdjustTeamMaxSpeedUp. For example, 6 over 4 gives 1.5, which becomes 1.3 if that is
			// the maximum. It is sent even when base.Start skipped the move.
			float curDis = Vector3.Distance(dest, actor.position);
			speedUpRate = curDis / totalDistance;
			speedUpRate = Mathf.Min(speedUpRate, GeneralDefine.Instance.AdjustTeamMaxSpeedUp);
			speedUpRate = Mathf.Max(speedUpRate, 1);
			Send.SendMsg(SendType.OnSpeedUp, actor.sid, speedUpRate);
		}

		public override void End() {
			base.End();
			Send.SendMsg(SendType.OnSpeedUp, actor.sid, 1f);
		}

		public override void Cancel() {
			base.Cancel();
			if (actor == null)
				return;

			Send.SendMsg(SendType.OnSpeedUp, actor.sid, 1f);
		}
	}

	public class DoubleClickMove : Move {
		float speedUpRate;

		public DoubleClickMove(Vector3 _dest, float _speedUpRate, float _stopDis = 0, int _trackSid = 0, bool _needDoCancel = true, bool _changePositionByStandId = false)
			: base(_dest, _stopDis, _trackSid, _needDoCancel, _changePositionByStandId) {
			speedUpRate = _speedUpRate;
		}

		public override void Start() {
			base.Start();
			Send.SendMsg(SendType.OnSpeedUp, actor.sid, speedUpRate);
			// The flag stays set until End or Cancel clears it, together with the speed reset.
			actor.inDoubleClickMove = true;
		}

		public override void End() {
			base.End();
			Send.SendMsg(SendType.OnSpeedUp, actor.sid, 1.0f);
			actor.inDoubleClickMove = false;
		}

		public override void Cancel() {
			base.Cancel();
			Send.SendMsg(SendType.OnSpeedUp, actor.sid, 1.0f);
			if (actor != null)
				actor.inDoubleClickMove = false;
		}
	}

	public class SpeedUpMove : Move {
		float speedUpRate;

		public SpeedUpMove(Vector3 _dest, float _speedUpRate, float _stopDis = 0, int _trackSid = 0, bool _needDoCancel = true, bool _changePositionByStandId = false)
			: base(_dest, _stopDis, _trackSid, _needDoCancel, _changePositionByStandId) {
			speedUpRate = _speedUpRate;
		}

		public override void Start() {
			base.Start();
			// The camera's auto-battle flag is set only when this actor is the Normal dungeon's
			// own player object; End and Cancel clear it under the same test.
			if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Normal && ((NormalDungeon)DungeonMgr.Instance.CurDungeon).playerFightObj.sid == actor.sid) {
				OrbitFollowCameraCtrl.inst.isInAutoBattle = true;
			}
			Send.SendMsg(SendType.OnSpeedUp, actor.sid, speedUpRate);
		}

		public override void End() {
			base.End();
			if (DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Normal && ((NormalDungeon)DungeonMgr.Instance.CurDungeon).playerFightObj.sid == actor.sid) {
				OrbitFollowCameraCtrl.inst.isInAutoBattle = false;
			}
			Send.SendMsg(SendType.OnSpeedUp, actor.sid, 1.0f);
		}

		public override void Cancel() {
			base.Cancel();
			if (actor == null)
				return;
			// Unlike End, Cancel also tolerates having no current dungeon.
			if (DungeonMgr.Instance.CurDungeon != null && DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Normal && ((NormalDungeon)DungeonMgr.Instance.CurDungeon).playerFightObj.sid == actor.sid) {
				OrbitFollowCameraCtrl.inst.isInAutoBattle = false;
			}
			Send.SendMsg(SendType.OnSpeedUp, actor.sid, 1.0f);
		}
	}

	public class Stop : Command.Detail.CommandBase {
		float stopTime;
		bool inStop;

		public Stop(float _stopTime) {
			stopTime = _stopTime;
		}

		public override void Start() {
			// inNotice stays true until the ResetStop coroutine finishes after stopTime, or until
			// Cancel clears it.
			actor.ai.inNotice = true;
			inStop = true;
			Launch.Coroutine(ResetStop(stopTime));
		}

		public override bool Tick() {
			return !inStop;
		}

		public override void Cancel() {
			if (actor != null)
				actor.ai.inNotice = false;
			else {
				UnityEngine.Debug.LogError("stop command cancel actor is null " );
			}

			inStop = false;
		}

		IEnumerator ResetStop(float stopTime) {
			yield return new WaitForSeconds(stopTime);
			actor.ai.inNotice = false;
			inStop = false;
		}
	}

	public class Victory : Command.Detail.CommandBase {
		Quaternion rotation;

		public Victory(Quaternion _rotation) {
			rotation = _rotation;
		}

		/// <summary>
		/// The base Tick returns true, so the queue starts and ends this command in the same Tick
		/// call.
		/// </summary>
		public override void Start() {
			Send.SendMsg(SendType.OnSetRotation, actor.sid, rotation);
			Send.SendMsg(SendType.OnVictory, actor.sid);
		}
	}

	public class Dead : Command.Detail.CommandBase {
		public Dead() {
		}

		public override void Start() {
			// 死亡清理buff，避免出现特殊情况下的死buff
			actor.buffMgr.ClearAllBuff();
			Send.SendMsg(SendType.OnStopMove, actor.sid);
			// Team-mate and enemy death triggers and the dungeon's death check run only when the
			// actor's own death trigger check returns false.
			if (!actor.skillInfoMng.CheckSelfDeadTrigger()) {
				foreach (BaseFightObj tempObj in Singleton<ObjectControlMgr>.Instance.allObjList.Values) {
					tempObj.skillInfoMng.CheckChanceTrigger(actor.sid, CastConditions.TEAM_MATE_END);
				}
				Dictionary<int, BaseFightObj> enemyList = Singleton<ObjectControlMgr>.Instance.GetEnemyList(actor.fightGroupType);
				foreach (BaseFightObj tempObj in enemyList.Values) {
					tempObj.skillInfoMng.CheckChanceTrigger(actor.sid, CastConditions.ENEMY_MATE_END);
				}
				DungeonMgr.Instance.CurDungeon.CheckDie(actor);
			}

			// 单机刷钱
			if (actor.fightGroupType == FightGroupType.Defend && DungeonMgr.Instance.CurDungeon.dungeonType == DungeonType.Normal) {
				RefCard refCard = RefCard.GetCardData(actor.cardId);
				if (refCard == null) {
					return;
				}

				// Gold is split by integer division over the coin count. For example, 100 gold
				// over 3 coins gives 33 per coin report.
				int sum = UnityEngine.Random.Range(GeneralDefine.Instance.DropGoldRandomMin, GeneralDefine.Instance.DropGoldRandomMax);
				int onceGold = ((NormalDungeon)DungeonMgr.Instance.CurDungeon).OneFactorGold / sum;

				Action lastAction = () => {
					Send.SendMsg(SendType.OnBattleGetGold, onceGold);
				};

				Send.SendMsg(SendType.OnShowGoldCoin, actor.sid, sum, actor.position, lastAction);
			}
		}
	}
}
