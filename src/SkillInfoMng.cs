using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fighter's skills: what it may cast (cool-down, rage, locks), the cast in progress (started by
/// CastSkill, settled after the cast time by Tick, the "untimed check" in between) and the
/// triggered skills that fire on fight events.
/// </summary>
public class SkillInfoMng
{
    // A cast settles this long after it starts, scaled by the fighter's attack-speed factor.
    private const float CastTime = 0.5f;

    private readonly BaseFightObj owner;
    public Dictionary<int, SkillActualInfo> skillActualInfoList = new Dictionary<int, SkillActualInfo>();
    public int castSkillId;
    // Runs once when the current cast ends or stops.
    public Action castEndCallBack;
    // True from the start of a cast until it settles: the attack command waits for it.
    public bool inUntimeCheck;

    private SkillActualInfo casting;
    private AttackType castAttackType;
    private float castStartTime;

    public SkillInfoMng(BaseFightObj _owner)
    {
        owner = _owner;
        for (int i = 0; i < owner.skillIdList.Count; i++)
        {
            AddOneSkill(owner.skillIdList[i], i < owner.skillLvList.Count ? owner.skillLvList[i] : 1);
        }
        RefreshBaseSkillCd();
    }

    public void AddOneSkill(int skillId, int skillLv = 1)
    {
        RefSkillInfo refSkill = RefSkillInfo.GetRefSkillInfo(skillId);
        if (refSkill == null)
        {
            return;
        }
        SkillActualInfo info = new SkillActualInfo(refSkill, skillLv);
        info.cd = skillId == owner.normalAttackId
            ? PluginSingleton<GeneralDefine>.Instance.SkillPublicCD / 1000f * owner.CurAtkSpeed
            : PluginSingleton<GeneralDefine>.Instance.SkillPublicCD / 1000f;
        skillActualInfoList[skillId] = info;
    }

    /// <summary>
    /// Adds skills at their levels; with birthBuff their always-on buffs start at once.
    /// </summary>
    public void AddSkillList(List<int> skillIds, List<int> skillLvs, bool birthBuff = true)
    {
        for (int i = 0; i < skillIds.Count; i++)
        {
            int lv = i < skillLvs.Count ? skillLvs[i] : 1;
            AddOneSkill(skillIds[i], lv);
            if (birthBuff)
            {
                CreatBrithBuff(skillIds[i], lv, false);
            }
        }
    }

    public void RemoveOneSkill(int skillId)
    {
        skillActualInfoList.Remove(skillId);
    }

    /// <summary>
    /// The normal attack's cool-down follows the attack speed.
    /// </summary>
    public void RefreshBaseSkillCd()
    {
        SkillActualInfo info;
        if (skillActualInfoList.TryGetValue(owner.normalAttackId, out info))
        {
            info.cd = PluginSingleton<GeneralDefine>.Instance.SkillPublicCD / 1000f * owner.CurAtkSpeed;
        }
    }

    /// <summary>
    /// A skill can be cast when the fighter holds it, it is not locked or cooling down, the
    /// fighter has its rage, and an active skill is not silenced.
    /// </summary>
    public bool CanCast(int skillId)
    {
        SkillActualInfo info;
        if (!skillActualInfoList.TryGetValue(skillId, out info) || !info.CanCast)
        {
            return false;
        }
        if (Time.time < info.readyTime)
        {
            return false;
        }
        if (owner.IsActiveSkill(skillId) && owner.InSilence)
        {
            return false;
        }
        return owner.CurEnergy >= info.refSkillInfo.RageCost;
    }

    public void CastSkill(int skillId, BaseFightObj target, AttackType attackType)
    {
        BeginCast(skillId, target, target != null ? target.position : owner.position);
    }

    public void CastSkillInPos(Vector3 castPos, int skillId, AttackType attackType)
    {
        BeginCast(skillId, null, castPos);
    }

    private void BeginCast(int skillId, BaseFightObj target, Vector3 castPos)
    {
        SkillActualInfo info;
        if (!skillActualInfoList.TryGetValue(skillId, out info))
        {
            owner.InAttack = false;
            return;
        }
        casting = info;
        info.target = target;
        info.castPos = castPos;
        castSkillId = skillId;
        castAttackType = info.refSkillInfo.AttackType;
        castStartTime = Time.time;
        inUntimeCheck = true;
        if (info.refSkillInfo.RageCost > 0)
        {
            owner.AddEnergy(-info.refSkillInfo.RageCost);
        }
        Send.SendMsg(SendType.OnCastSkill, owner.sid, target != null ? target.sid : 0, (int)castAttackType, (int)AttackResult.HIT);
    }

    /// <summary>
    /// Settles the cast in progress once its cast time has passed.
    /// </summary>
    public void Tick()
    {
        if (casting == null || Time.time - castStartTime < CastTime * owner.CurAtkSpeed)
        {
            return;
        }
        SkillActualInfo info = casting;
        Settle(info, info.target);
        info.readyTime = Time.time + info.cd;
        EndCast();
    }

    /// <summary>
    /// Stops the cast in progress without settling it.
    /// </summary>
    public void CastStop()
    {
        if (casting == null)
        {
            return;
        }
        EndCast();
    }

    private void EndCast()
    {
        casting = null;
        castSkillId = 0;
        inUntimeCheck = false;
        owner.InAttack = false;
        Action callBack = castEndCallBack;
        castEndCallBack = null;
        if (callBack != null)
        {
            callBack();
        }
    }

    /// <summary>
    /// What a skill does on landing: a friend or self skill heals its target by the caster's attack
    /// times the skill's rate; any other skill hits it. Then the skill's buffs go on the target.
    /// </summary>
    private void Settle(SkillActualInfo info, BaseFightObj target)
    {
        if (target == null || target.IsDeath() || owner.IsDeath())
        {
            return;
        }
        CastTarget castTarget = (CastTarget)info.refSkillInfo.CastTarget;
        float rate = SkillRate(info);
        if (castTarget == CastTarget.Self)
        {
            // The cast was aimed at the attack target; a self skill lands on the caster.
            target = owner;
        }
        if (owner.IsActiveSkill(info.skillId))
        {
            Debug.Log(string.Format("{0} casts {1}", RefCard.GetCardData(owner.cardId) != null ? RefCard.GetCardData(owner.cardId).GetName() : owner.cardId.ToString(), info.refSkillInfo.GetSkillName()));
        }
        if (castTarget == CastTarget.Self || castTarget == CastTarget.Friend)
        {
            target.Heal((int)((owner.CurAtk * rate + owner.healNum) * (1 + owner.healPer) * (1 + target.healedPer)), true);
        }
        else
        {
            AttackResultInfo result = Hit(target, rate);
            target.Injured(result);
        }
        for (int i = 0; i < info.refSkillInfo.BuffIdList.Count; i++)
        {
            target.buffMgr.AddBuff(target, info.refSkillInfo.BuffIdList[i], info.level, owner.sid, false);
        }
    }

    /// <summary>
    /// The skill's damage (or heal) as a multiple of attack: its first value (a percentage) at its
    /// level, or plain attack when it has none.
    /// </summary>
    private static float SkillRate(SkillActualInfo info)
    {
        List<float> values = info.refSkillInfo.Values;
        if (values.Count == 0 || values[0] <= 0)
        {
            return 1f;
        }
        float growth = info.refSkillInfo.Growth.Count > 0 ? info.refSkillInfo.Growth[0] : 0f;
        return (values[0] + growth * (info.level - 1)) / 100f;
    }

    /// <summary>
    /// One hit of the owner on target: dodge (dodge against precision), critical (crit rate against
    /// crit resistance), parry (parry against break-parry), then attack against defence.
    /// </summary>
    private AttackResultInfo Hit(BaseFightObj target, float rate)
    {
        AttackResultInfo info = new AttackResultInfo();
        info.attackerSid = owner.sid;
        info.beAttackSid = target.sid;
        info.result = AttackResult.HIT;
        if (UnityEngine.Random.value < target.doDge - owner.percision)
        {
            info.result = owner.percision > 0 ? AttackResult.INVAILD_DODGE : AttackResult.DODGE;
            if (info.result == AttackResult.DODGE)
            {
                return info;
            }
        }
        float damage = owner.CurAtk * rate - target.CurDef * (1 - owner.sunderPer) + owner.sunder;
        damage = Mathf.Max(damage, owner.CurAtk * rate * 0.1f);
        damage = damage + owner.finalDamage - target.finalDefense;
        if (UnityEngine.Random.value < owner.critRate - target.critResistRate)
        {
            info.result = AttackResult.CRITICAL;
            damage *= 1.5f + owner.critDamage - target.critDamageDefense;
        }
        else if (UnityEngine.Random.value < target.parry - owner.breakParry)
        {
            info.result = AttackResult.PARRY;
            damage *= 1 - target.parryReduceRate;
        }
        info.resultValue = Mathf.Max(1, (int)damage);
        return info;
    }

    /// <summary>
    /// Fires the owner's skills triggered by cond (an event involving fighter sid): each ready one
    /// settles at once on that fighter, or on the owner for a friend or self skill.
    /// </summary>
    public void CheckChanceTrigger(int sid, CastConditions cond)
    {
        if (owner.IsDeath() || owner.InBeSealPassiveSkill)
        {
            return;
        }
        foreach (SkillActualInfo info in ReadySkills(cond))
        {
            Fire(info, sid);
        }
    }

    /// <summary>
    /// The owner's skills of that condition that may fire now.
    /// </summary>
    private List<SkillActualInfo> ReadySkills(CastConditions cond)
    {
        return new List<SkillActualInfo>(skillActualInfoList.Values).FindAll(info =>
            (CastConditions)info.refSkillInfo.CastConditions == cond && info.CanCast && Time.time >= info.readyTime);
    }

    /// <summary>
    /// A triggered skill settles at once on fighter sid, or on the owner for a friend or self
    /// skill, or on the attack target when sid is no enemy.
    /// </summary>
    private void Fire(SkillActualInfo info, int sid)
    {
        CastTarget castTarget = (CastTarget)info.refSkillInfo.CastTarget;
        BaseFightObj target = castTarget == CastTarget.Self || castTarget == CastTarget.Friend
            ? owner
            : Singleton<ObjectControlMgr>.Instance.GetObject(sid);
        if (target == null || target.fightGroupType == owner.fightGroupType && target != owner)
        {
            target = owner.ai != null ? owner.ai.attackTarget : null;
        }
        info.readyTime = Time.time + info.cd;
        Send.SendMsg(SendType.OnCastPassiveSkill, owner.sid, info.skillId);
        Settle(info, target);
    }

    /// <summary>
    /// The share of the owner's maximum health a health condition names (ExtraParameter, in
    /// hundredths).
    /// </summary>
    private float HpShare(SkillActualInfo info)
    {
        float share;
        float.TryParse(info.refSkillInfo.ExtraParameter, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out share);
        return owner.MaxHP * share / 100f;
    }

    /// <summary>
    /// A counted event (a cast, a hurt) fires the skills of that condition on the attack target.
    /// </summary>
    public void CheckCount(CastConditions cond)
    {
        CheckChanceTrigger(owner.ai != null && owner.ai.attackTarget != null ? owner.ai.attackTarget.sid : 0, cond);
    }

    /// <summary>
    /// The skill to use instead of a normal attack: the bonus attack (the first passive skill) when
    /// it is ready, else the normal attack.
    /// </summary>
    public int CheckNormalAtkTrigger()
    {
        if (owner.specAttackId != 0 && CanCast(owner.specAttackId))
        {
            return owner.specAttackId;
        }
        return owner.normalAttackId;
    }

    /// <summary>
    /// The incoming damage factor from the attacker's damage bonus against the owner's defence
    /// bonus, never below a tenth.
    /// </summary>
    public float CheckDamageMore(int damage, int attackerSid)
    {
        BaseFightObj attacker = Singleton<ObjectControlMgr>.Instance.GetObject(attackerSid);
        float more = 1 - owner.DefensePer;
        if (attacker != null)
        {
            more += attacker.damagePer;
        }
        return Mathf.Max(more, 0.1f);
    }

    // The HP_LESS_THAN skills that have fired this fight, and the health lost since the last
    // FIX_HP_REDUCE firing.
    private readonly HashSet<int> hpFired = new HashSet<int>();
    private int hpReduced;

    /// <summary>
    /// The owner's health has changed: each HP_LESS_THAN skill fires once when it falls to its share.
    /// </summary>
    public void CheckHpTrigger()
    {
        if (owner.IsDeath() || owner.InBeSealPassiveSkill)
        {
            return;
        }
        foreach (SkillActualInfo info in ReadySkills(CastConditions.HP_LESS_THAN))
        {
            if (!hpFired.Contains(info.skillId) && owner.CurHP <= HpShare(info))
            {
                hpFired.Add(info.skillId);
                Fire(info, 0);
            }
        }
    }

    /// <summary>
    /// One hit took more than a DAMAGE_MORE_THAN skill's share: it fires on the attack target.
    /// </summary>
    public void CheckDamageMoreCast(int damage)
    {
        if (owner.IsDeath() || owner.InBeSealPassiveSkill)
        {
            return;
        }
        foreach (SkillActualInfo info in ReadySkills(CastConditions.DAMAGE_MORE_THAN))
        {
            if (damage > HpShare(info))
            {
                Fire(info, 0);
            }
        }
    }

    /// <summary>
    /// The health lost adds up; each time it reaches a FIX_HP_REDUCE skill's share, the skill fires
    /// on the attack target and the count starts again.
    /// </summary>
    public void CheckFixHpReduce(int damage)
    {
        hpReduced += damage;
        if (owner.IsDeath() || owner.InBeSealPassiveSkill)
        {
            return;
        }
        foreach (SkillActualInfo info in ReadySkills(CastConditions.FIX_HP_REDUCE))
        {
            if (HpShare(info) > 0 && hpReduced >= HpShare(info))
            {
                hpReduced = 0;
                Fire(info, 0);
            }
        }
    }

    /// <summary>
    /// The owner has died: a ready SELF_DEAD skill brings it back with its share of health and
    /// fires, and the death is over (true); without one the death goes on (false).
    /// </summary>
    public bool CheckSelfDeadTrigger()
    {
        if (owner.InBeSealPassiveSkill)
        {
            return false;
        }
        foreach (SkillActualInfo info in ReadySkills(CastConditions.SELF_DEAD))
        {
            if (HpShare(info) >= 1)
            {
                owner.isDeath = false;
                owner.ReBirth((int)HpShare(info));
                Fire(info, 0);
                return true;
            }
        }
        return false;
    }

    // The teammates the owner's team birth buffs have reached.
    private readonly HashSet<int> teamBuffed = new HashSet<int>();
    private bool teamBirth;

    /// <summary>
    /// Starts the whole-fight buffs of the owner's passive skills (the ones no condition
    /// triggers), on the owner, or on every teammate when isTeam.
    /// </summary>
    public void AddBirthBuff(bool isTeam)
    {
        teamBirth = isTeam;
        List<BaseFightObj> targets = new List<BaseFightObj>();
        targets.Add(owner);
        if (isTeam)
        {
            foreach (BaseFightObj friend in Singleton<ObjectControlMgr>.Instance.GetFriendList(owner.fightGroupType).Values)
            {
                if (friend != owner && !friend.IsDeath())
                {
                    targets.Add(friend);
                }
            }
        }
        GiveBirthBuffs(targets);
    }

    /// <summary>
    /// When a teammate joins, the owner's team birth buffs reach it too.
    /// </summary>
    public void CheckAliveBuff()
    {
        if (!teamBirth || owner.IsDeath())
        {
            return;
        }
        List<BaseFightObj> targets = new List<BaseFightObj>();
        foreach (BaseFightObj friend in Singleton<ObjectControlMgr>.Instance.GetFriendList(owner.fightGroupType).Values)
        {
            if (!friend.IsDeath() && !teamBuffed.Contains(friend.sid))
            {
                targets.Add(friend);
            }
        }
        GiveBirthBuffs(targets);
    }

    private void GiveBirthBuffs(List<BaseFightObj> targets)
    {
        foreach (SkillActualInfo info in new List<SkillActualInfo>(skillActualInfoList.Values))
        {
            if ((CastConditions)info.refSkillInfo.CastConditions != CastConditions.NONE || info.skillId == owner.normalAttackId || owner.IsActiveSkill(info.skillId))
            {
                continue;
            }
            foreach (BaseFightObj target in targets)
            {
                AddBuffs(info.refSkillInfo, info.level, target);
            }
        }
        foreach (BaseFightObj target in targets)
        {
            teamBuffed.Add(target.sid);
        }
    }

    /// <summary>
    /// Puts the buffs of skill skillId at level skillLv on the owner for the whole fight, or on
    /// every living teammate too when isTeam.
    /// </summary>
    public void CreatBrithBuff(int skillId, int skillLv, bool isTeam)
    {
        RefSkillInfo refSkill = RefSkillInfo.GetRefSkillInfo(skillId);
        if (refSkill == null)
        {
            return;
        }
        AddBuffs(refSkill, skillLv, owner);
        if (!isTeam)
        {
            return;
        }
        foreach (BaseFightObj friend in Singleton<ObjectControlMgr>.Instance.GetFriendList(owner.fightGroupType).Values)
        {
            if (friend != owner && !friend.IsDeath())
            {
                AddBuffs(refSkill, skillLv, friend);
            }
        }
    }

    private void AddBuffs(RefSkillInfo refSkill, int skillLv, BaseFightObj target)
    {
        for (int i = 0; i < refSkill.BuffIdList.Count; i++)
        {
            target.buffMgr.AddBuff(target, refSkill.BuffIdList[i], skillLv, owner.sid, true);
        }
    }
}
