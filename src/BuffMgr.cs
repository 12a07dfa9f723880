using System.Collections.Generic;
using fogs.proto.config;
using UnityEngine;

/// <summary>
/// A fighter's buffs: attribute changes, control states, shields and links. A buff lasts
/// BuffDuration seconds, or the whole fight when it is a birth buff.
/// </summary>
public class BuffMgr
{
    private const float BuffDuration = 5f;

    private class Buff
    {
        public BuffType type;
        public float fixedValue;
        // A proportion as a fraction (table values are in ten-thousandths).
        public float proportion;
        public int casterSid;
        // Time.time when it ends; 0 for the whole fight.
        public float endTime;
    }

    // The fighter the buffs are on (ObjectControlMgr.AddObj sets it).
    public BaseFightObj owner;
    private readonly List<Buff> buffs = new List<Buff>();

    /// <summary>
    /// Puts buff buffId at the skill's level on owner: it changes the attribute or sets the state
    /// at once and undoes it when it ends.
    /// </summary>
    public void AddBuff(BaseFightObj _owner, int buffId, int level, int casterSid, bool wholeFight)
    {
        RefBuffInfo refBuff = RefBuffInfo.GetRefBuffInfo(buffId);
        if (refBuff == null || _owner.IsDeath())
        {
            return;
        }
        owner = _owner;
        Buff buff = new Buff();
        buff.type = (BuffType)refBuff.BuffType;
        buff.fixedValue = refBuff.GetFixedValue(level);
        buff.proportion = refBuff.GetProportion(level) / 10000f;
        buff.casterSid = casterSid;
        buff.endTime = wholeFight ? 0 : Time.time + BuffDuration;
        buffs.Add(buff);
        Apply(buff, 1);
    }

    /// <summary>
    /// Ends the buffs whose time is up.
    /// </summary>
    public void Process()
    {
        for (int i = buffs.Count - 1; i >= 0; i--)
        {
            if (buffs[i].endTime > 0 && Time.time >= buffs[i].endTime)
            {
                Remove(i);
            }
        }
    }

    public void RemoveBuff(BuffType type)
    {
        for (int i = buffs.Count - 1; i >= 0; i--)
        {
            if (buffs[i].type == type)
            {
                Remove(i);
            }
        }
    }

    public void ClearAllBuff()
    {
        for (int i = buffs.Count - 1; i >= 0; i--)
        {
            Remove(i);
        }
    }

    private void Remove(int index)
    {
        Buff buff = buffs[index];
        buffs.RemoveAt(index);
        Apply(buff, -1);
    }

    /// <summary>
    /// Adds (sign 1) or takes back (sign -1) what a buff changes.
    /// </summary>
    private void Apply(Buff buff, int sign)
    {
        bool on = sign > 0 || Has(buff.type);
        switch (buff.type)
        {
            case BuffType.Life:
            case BuffType.AllAttributesLife:
                owner.BaseMaxHp += sign * buff.fixedValue;
                owner.MaxHpPer += sign * buff.proportion;
                break;
            case BuffType.PhysicalAttack:
            case BuffType.AllAttributesAttack:
                owner.baseAtk += sign * buff.fixedValue;
                owner.atkPer += sign * buff.proportion;
                break;
            case BuffType.PhysicalDefense:
                owner.baseDef += sign * buff.fixedValue;
                owner.defPer += sign * buff.proportion;
                break;
            case BuffType.Crit:
                owner.critRate += sign * buff.proportion;
                break;
            case BuffType.CritDamage:
                owner.critDamage += sign * buff.proportion;
                break;
            case BuffType.Tenacity:
                owner.critResistRate += sign * buff.proportion;
                break;
            case BuffType.Dodge:
                owner.doDge += sign * buff.proportion;
                break;
            case BuffType.AccurateHurting:
                owner.percision += sign * buff.proportion;
                break;
            case BuffType.Parry:
                owner.parry += sign * buff.proportion;
                break;
            case BuffType.BreakParry:
                owner.breakParry += sign * buff.proportion;
                break;
            case BuffType.DamageBonus:
                owner.damagePer += sign * buff.proportion;
                break;
            case BuffType.DefenseBonus:
                owner.DefensePer += sign * buff.proportion;
                break;
            case BuffType.HealSub:
                owner.healPer -= sign * buff.proportion;
                break;
            case BuffType.HealedSub:
                owner.healedPer -= sign * buff.proportion;
                break;
            case BuffType.Energy:
                if (sign > 0)
                {
                    owner.AddEnergy(buff.fixedValue);
                }
                break;
            case BuffType.KnockDown:
                owner.InKnockDown = on;
                break;
            case BuffType.Imprisonment:
                owner.InImprisonment = on;
                break;
            case BuffType.Silence:
                owner.InSilence = on;
                break;
            case BuffType.Charm:
                owner.InCharm = on;
                break;
            case BuffType.Fear:
                owner.InFear = on;
                break;
            case BuffType.BuffType_55:
                owner.InHypnosis = on;
                break;
            case BuffType.SoulLink:
                owner.inSoulLink = on;
                break;
            case BuffType.DamageLink:
                owner.DamageLinkPer += sign * buff.proportion;
                break;
        }
    }

    private bool Has(BuffType type)
    {
        return buffs.Exists(b => b.type == type);
    }

    private static readonly BuffType[] ControlTypes =
    {
        BuffType.KnockDown, BuffType.Charm, BuffType.Fear, BuffType.BuffType_55,
    };

    /// <summary>
    /// Whether a control buff is still on the fighter.
    /// </summary>
    public bool IsCurBeControlled()
    {
        return buffs.Exists(b => System.Array.IndexOf(ControlTypes, b.type) >= 0);
    }

    public bool CheckHasElementImmuity(ElementType attackerElement)
    {
        return buffs.Exists(b => b.type == BuffType.ElementImmunity && (int)b.fixedValue == (int)attackerElement);
    }

    /// <summary>
    /// A holy shield blocks one whole hit and is used up.
    /// </summary>
    public bool CheckAndRemoveHolyShield()
    {
        return UseOne(BuffType.HolyShield);
    }

    /// <summary>
    /// A healing holy shield blocks one whole hit, is used up, and heals its holder by the damage.
    /// </summary>
    public bool CheckAndRemoveHolyShieldAndHeal(BaseFightObj obj, int damage)
    {
        if (!UseOne(BuffType.HolyHealShield))
        {
            return false;
        }
        obj.Heal(damage);
        return true;
    }

    private bool UseOne(BuffType type)
    {
        int index = buffs.FindIndex(b => b.type == type);
        if (index < 0)
        {
            return false;
        }
        Remove(index);
        return true;
    }

    /// <summary>
    /// Shields absorb the damage up to what they have left; a spent shield ends. Returns the
    /// damage that gets through.
    /// </summary>
    public int CheckShield(int damage)
    {
        for (int i = buffs.Count - 1; i >= 0 && damage > 0; i--)
        {
            Buff buff = buffs[i];
            if (buff.type != BuffType.Shield)
            {
                continue;
            }
            float absorbed = Mathf.Min(buff.fixedValue, damage);
            buff.fixedValue -= absorbed;
            damage -= (int)absorbed;
            if (buff.fixedValue <= 0)
            {
                Remove(i);
            }
        }
        return damage;
    }

    /// <summary>
    /// An absorption shield turns one hit into healing: returns the damage to heal by (0 when
    /// there is none) and is used up.
    /// </summary>
    public float CheckAbsorptionShield(int damage)
    {
        if (damage <= 0 || !UseOne(BuffType.AbsorptionShield))
        {
            return 0;
        }
        return damage;
    }

    /// <summary>
    /// A dedication buff passes its proportion of the damage to its caster; returns the rest.
    /// </summary>
    public float CheckDedication(int damage, int attackerSid)
    {
        float rest = damage;
        foreach (Buff buff in buffs.ToArray())
        {
            if (buff.type != BuffType.Dedication)
            {
                continue;
            }
            BaseFightObj caster = Singleton<ObjectControlMgr>.Instance.GetObject(buff.casterSid);
            if (caster == null || caster.IsDeath() || caster == owner)
            {
                continue;
            }
            int passed = (int)(damage * buff.proportion);
            rest -= passed;
            caster.Injured(MakeHit(attackerSid, caster.sid, passed), false, false);
        }
        return Mathf.Max(rest, 0);
    }

    /// <summary>
    /// A return-damage buff hits the attacker back with its proportion of the damage.
    /// </summary>
    public void CheckReturnDamage(int damage, int attackerSid)
    {
        BaseFightObj attacker = Singleton<ObjectControlMgr>.Instance.GetObject(attackerSid);
        if (attacker == null || attacker.IsDeath() || owner == null)
        {
            return;
        }
        foreach (Buff buff in buffs.ToArray())
        {
            if (buff.type == BuffType.ReturnDamage)
            {
                AttackResultInfo info = MakeHit(owner.sid, attackerSid, (int)(damage * buff.proportion));
                info.result = AttackResult.Rebound;
                attacker.Injured(info, false, false);
            }
        }
    }

    /// <summary>
    /// The living soul-linked fighters of a side.
    /// </summary>
    public List<BaseFightObj> GetSoulLink(FightGroupType groupType)
    {
        List<BaseFightObj> list = new List<BaseFightObj>();
        if (owner == null || !owner.inSoulLink)
        {
            return list;
        }
        foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.GetFriendList(groupType).Values)
        {
            if (obj.inSoulLink && !obj.IsDeath())
            {
                list.Add(obj);
            }
        }
        return list;
    }

    /// <summary>
    /// The other soul-linked fighters take their share of the hit (the holder takes its own).
    /// </summary>
    public void CheckSoulLink(List<BaseFightObj> soulLinkList, int damage, int selfSid, int attackerSid)
    {
        foreach (BaseFightObj obj in soulLinkList)
        {
            if (obj.sid != selfSid)
            {
                obj.Injured(MakeHit(attackerSid, obj.sid, damage), false, false);
            }
        }
    }

    /// <summary>
    /// A damage link passes the holder's DamageLinkPer of the damage to each living teammate.
    /// </summary>
    public void CheckDamageLink(int selfSid, int damage, FightGroupType groupType)
    {
        if (owner == null)
        {
            return;
        }
        int passed = (int)(damage * owner.DamageLinkPer);
        if (passed <= 0)
        {
            return;
        }
        foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.GetFriendList(groupType).Values)
        {
            if (obj.sid != selfSid && !obj.IsDeath())
            {
                obj.Injured(MakeHit(selfSid, obj.sid, passed), false, false);
            }
        }
    }

    /// <summary>
    /// Damage taken wakes a hypnotised fighter.
    /// </summary>
    public void CheckAddDamage(int damage)
    {
        if (damage > 0)
        {
            RemoveBuff(BuffType.BuffType_55);
        }
    }

    /// <summary>
    /// Damage dealt heals the attacker by its life-leech (hpLeechNum + hpLeechPer of the damage).
    /// </summary>
    public void CheckAttackDamage(int damage)
    {
        if (owner == null || damage <= 0)
        {
            return;
        }
        int leech = (int)(owner.hpLeechNum + owner.hpLeechPer * damage);
        if (leech > 0)
        {
            owner.Heal(leech);
        }
    }

    private static AttackResultInfo MakeHit(int attackerSid, int targetSid, int damage)
    {
        AttackResultInfo info = new AttackResultInfo();
        info.attackerSid = attackerSid;
        info.beAttackSid = targetSid;
        info.result = AttackResult.HIT;
        info.resultValue = damage;
        return info;
    }
}
