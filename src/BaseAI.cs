using UnityEngine;

/// <summary>
/// A fighter's automatic behaviour, run every 0.5 s (Process): keep a living target, cast the
/// active skill when it is ready and allowed, else walk into range and attack. ProcessEveryTime
/// counts the seconds spent in battle.
/// </summary>
public class BaseAI
{
    protected BaseFightObj owner;
    public BaseFightObj attackTarget;
    public bool inBattle;
    // Set by a Stop command: the fighter waits.
    public bool inNotice;
    public bool canAtk = true;
    public bool autoCastSkill = true;
    // Whether the fighter's teammates join in when it is attacked.
    public bool helpAttackTarget = true;
    public int attackCount;
    public float battleTime;
    // The fighter a Move command follows.
    public int moveToTargetSid;

    public BaseAI(BaseFightObj _owner)
    {
        owner = _owner;
    }

    public void AddCount()
    {
        attackCount++;
    }

    /// <summary>
    /// The fighter is attacked: it fights back, and its teammates without a target join in.
    /// </summary>
    public void IntoBattle(BaseFightObj attacker)
    {
        inBattle = true;
        if (attackTarget == null || attackTarget.IsDeath())
        {
            attackTarget = attacker;
        }
        if (!helpAttackTarget)
        {
            return;
        }
        foreach (BaseFightObj friend in Singleton<ObjectControlMgr>.Instance.GetFriendList(owner.fightGroupType).Values)
        {
            if (friend != owner && friend.ai != null && !friend.ai.inBattle)
            {
                friend.ai.inBattle = true;
                friend.ai.attackTarget = attacker;
            }
        }
    }

    public void ProcessEveryTime()
    {
        if (inBattle)
        {
            battleTime += Time.deltaTime;
        }
    }

    public virtual void Process()
    {
        if (!canAtk || inNotice || !owner.revCommand || owner.commandMng.hasCommand || owner.InAttack || !owner.CanAttack())
        {
            return;
        }
        BaseFightObj target = ChooseTarget();
        if (target == null)
        {
            Idle();
            return;
        }
        attackTarget = target;
        inBattle = true;
        Attack(target);
    }

    /// <summary>
    /// The current target while it lives, else the nearest enemy the fighter can see (within its
    /// warning range, or anywhere once in battle).
    /// </summary>
    protected virtual BaseFightObj ChooseTarget()
    {
        if (attackTarget != null && !attackTarget.IsDeath() && Singleton<ObjectControlMgr>.Instance.GetObject(attackTarget.sid) != null)
        {
            return attackTarget;
        }
        float range = inBattle ? PluginSingleton<GeneralDefine>.Instance.MaxRange : owner.warningRange;
        return SkillUtility.GetNearestObj(owner, Singleton<ObjectControlMgr>.Instance.GetEnemyList(owner.fightGroupType), range);
    }

    /// <summary>
    /// With no target the fighter stands.
    /// </summary>
    protected virtual void Idle()
    {
    }

    /// <summary>
    /// The active skill when it is ready and cast automatically, else the normal attack; out of
    /// range the fighter first walks to the target.
    /// </summary>
    protected void Attack(BaseFightObj target)
    {
        int skillId = owner.normalAttackId;
        if (autoCastSkill && owner.activeSkillId != 0 && owner.skillInfoMng.CanCast(owner.activeSkillId))
        {
            skillId = owner.activeSkillId;
        }
        else if (!owner.skillInfoMng.CanCast(skillId))
        {
            return;
        }
        Attack(target, skillId);
    }

    /// <summary>
    /// The player's skill button (SkillCommand): the fighter drops what it was doing and casts the
    /// skill at its target; false when it has none or cannot cast.
    /// </summary>
    public bool CastSkill(int skillId)
    {
        BaseFightObj target = ChooseTarget();
        if (target == null || !owner.CanAttack() || !owner.skillInfoMng.CanCast(skillId))
        {
            return false;
        }
        owner.commandMng.Clear();
        Attack(target, skillId);
        return true;
    }

    private void Attack(BaseFightObj target, int skillId)
    {
        RefSkillInfo skill = RefSkillInfo.GetRefSkillInfo(skillId);
        float castDistance = skill != null ? skill.CastDistance / 100f * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor : owner.attackRange;
        float distance = Singleton<ObjectControlMgr>.Instance.GetRealCastDistance(target, castDistance);
        if (!SkillUtility.WithinTheRange(owner.position, target.position, distance) && owner.CanMove())
        {
            owner.commandMng.Push(new Command.Move(target.position, distance, target.sid));
        }
        owner.commandMng.Push(new Command.Attack(skillId, target));
    }
}
