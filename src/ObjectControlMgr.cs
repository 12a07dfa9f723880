using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fighters of the current fight by sid: all of them and each side's. It answers the fight's
/// spatial questions (targets, stand positions, real cast distance) and holds each side's team
/// (leader) skill.
/// </summary>
public class ObjectControlMgr : Singleton<ObjectControlMgr>
{
    public Dictionary<int, BaseFightObj> allObjList = new Dictionary<int, BaseFightObj>();
    public Dictionary<int, BaseFightObj> attackObjList = new Dictionary<int, BaseFightObj>();
    public Dictionary<int, BaseFightObj> defendObjList = new Dictionary<int, BaseFightObj>();

    private readonly Dictionary<FightGroupType, int> teamSkillIds = new Dictionary<FightGroupType, int>();
    private readonly Dictionary<FightGroupType, int> teamSkillLvs = new Dictionary<FightGroupType, int>();

    /// <summary>
    /// Adds a fighter to its side. In an arena every fighter of a side starts in battle.
    /// </summary>
    public void AddObj(BaseFightObj obj, FightGroupType groupType, bool inBattle = false)
    {
        obj.fightGroupType = groupType;
        obj.buffMgr.owner = obj;
        // No fighter class records its kind, so it is recorded here.
        if (obj is SummonFightObj)
        {
            obj.roleType = RoleType.Summon;
        }
        else if (obj is MobFightObj)
        {
            obj.roleType = RoleType.Mob;
        }
        allObjList[obj.sid] = obj;
        GetFriendList(groupType)[obj.sid] = obj;
        if (inBattle && obj.ai != null)
        {
            obj.ai.inBattle = true;
        }
    }

    public BaseFightObj GetObject(int sid)
    {
        BaseFightObj obj;
        allObjList.TryGetValue(sid, out obj);
        return obj;
    }

    public T GetObject<T>(int sid) where T : BaseFightObj
    {
        return GetObject(sid) as T;
    }

    /// <summary>
    /// A dead fighter leaves the lists; the commands it still runs (ExtraHandle) keep their own
    /// reference.
    /// </summary>
    public void RemoveObject(int sid)
    {
        allObjList.Remove(sid);
        attackObjList.Remove(sid);
        defendObjList.Remove(sid);
    }

    /// <summary>
    /// A copy, so a fighter can die or be added while the list is walked.
    /// </summary>
    public List<BaseFightObj> GetAllCloneList()
    {
        return new List<BaseFightObj>(allObjList.Values);
    }

    public Dictionary<int, BaseFightObj> GetFriendList(FightGroupType groupType)
    {
        return groupType == FightGroupType.Attack ? attackObjList : defendObjList;
    }

    public Dictionary<int, BaseFightObj> GetEnemyList(FightGroupType groupType)
    {
        return groupType == FightGroupType.Attack ? defendObjList : attackObjList;
    }

    public BaseFightObj GetAtkObjectByCardSid(long cardSid)
    {
        return GetByCardSid(attackObjList, cardSid);
    }

    public BaseFightObj GetDefObjectByCardSid(long cardSid)
    {
        return GetByCardSid(defendObjList, cardSid);
    }

    private BaseFightObj GetByCardSid(Dictionary<int, BaseFightObj> list, long cardSid)
    {
        foreach (BaseFightObj obj in list.Values)
        {
            PlayerFightObj player = obj as PlayerFightObj;
            if (player != null && player.cardInfo != null && player.cardInfo.sId == cardSid)
            {
                return obj;
            }
        }
        return null;
    }

    public void SetTeamSkillId(FightGroupType groupType, int skillId, int skillLv)
    {
        teamSkillIds[groupType] = skillId;
        teamSkillLvs[groupType] = skillLv;
    }

    public int GetTeamSkillId(FightGroupType groupType)
    {
        int id;
        teamSkillIds.TryGetValue(groupType, out id);
        return id;
    }

    public int GetTeamSkillLv(FightGroupType groupType)
    {
        int lv;
        teamSkillLvs.TryGetValue(groupType, out lv);
        return lv;
    }

    /// <summary>
    /// The team skill of the fighter's own side (its leader's).
    /// </summary>
    public int GetFriendTeamSkillId(FightGroupType groupType)
    {
        return GetTeamSkillId(groupType);
    }

    /// <summary>
    /// A skill's reach counted from the target's edge: the cast distance plus the target's radius.
    /// </summary>
    public float GetRealCastDistance(BaseFightObj target, float castDistance)
    {
        if (target == null)
        {
            return castDistance;
        }
        return castDistance + target.radius;
    }

    /// <summary>
    /// The target of a skill that picks its own: the caster for a self skill, the most hurt living
    /// teammate for a friend skill, else the nearest living enemy.
    /// </summary>
    public BaseFightObj GetSkillTarget(BaseFightObj caster, RefSkillInfo skill)
    {
        CastTarget castTarget = (CastTarget)skill.CastTarget;
        if (castTarget == CastTarget.Self)
        {
            return caster;
        }
        if (castTarget == CastTarget.Friend)
        {
            BaseFightObj best = null;
            foreach (BaseFightObj obj in GetFriendList(caster.fightGroupType).Values)
            {
                if (!obj.IsDeath() && (best == null || obj.CurHP / obj.MaxHP < best.CurHP / best.MaxHP))
                {
                    best = obj;
                }
            }
            return best;
        }
        return SkillUtility.GetNearestObj(caster, GetEnemyList(caster.fightGroupType), PluginSingleton<GeneralDefine>.Instance.MaxRange);
    }

    /// <summary>
    /// Casts a fighter's skill at once on the target its skill picks (a scripted cast).
    /// </summary>
    public void CastChooseTarget(BaseFightObj caster, int skillId)
    {
        RefSkillInfo skill = RefSkillInfo.GetRefSkillInfo(skillId);
        if (skill == null)
        {
            return;
        }
        BaseFightObj target = GetSkillTarget(caster, skill);
        if (target == null)
        {
            return;
        }
        caster.commandMng.Clear();
        caster.commandMng.Push(new Command.Attack(skillId, target));
    }

    /// <summary>
    /// Where stand slot standId is around a team's centre: slot 0 at the centre, the others on a
    /// ring of the given radius, spread evenly behind the facing.
    /// </summary>
    public Vector3 GetStandPos(Vector3 centerPos, Quaternion rotation, int standId, float radius)
    {
        if (standId <= 0)
        {
            return centerPos;
        }
        float angle = 90f + (standId - 1) * 60f;
        Vector3 offset = Quaternion.Euler(0, angle, 0) * Vector3.forward * radius;
        return centerPos + rotation * offset;
    }

    /// <summary>
    /// The team centre from the position of the fighter in slot standId (the inverse of
    /// GetStandPos with the configured stand radius).
    /// </summary>
    public Vector3 GetStandCenterPos(Vector3 standPos, Quaternion rotation, int standId)
    {
        Vector3 offset = GetStandPos(Vector3.zero, rotation, standId, PluginSingleton<GeneralDefine>.Instance.StandRadius);
        return standPos - offset;
    }

    /// <summary>
    /// Stops every fighter (a scripted pause: the AI and the commands wait).
    /// </summary>
    public void PauseActor()
    {
        foreach (BaseFightObj obj in allObjList.Values)
        {
            obj.startAI = false;
            obj.revCommand = false;
            obj.commandMng.Clear();
        }
    }

    public void ResumeActor()
    {
        foreach (BaseFightObj obj in allObjList.Values)
        {
            obj.startAI = true;
            obj.revCommand = true;
        }
    }

    /// <summary>
    /// After a teammate's death, a fighter whose extra (link) skill came from a now dead fighter
    /// loses it.
    /// </summary>
    public void CheckExtraSkillAwake(BaseFightObj obj)
    {
        if (obj.extraActiveSkillId != 0 && obj.extraLinkSid != 0 && GetObject(obj.extraLinkSid) == null)
        {
            obj.RemoveExtraActiveSkill();
        }
    }

    public void Clear()
    {
        allObjList.Clear();
        attackObjList.Clear();
        defendObjList.Clear();
        teamSkillIds.Clear();
        teamSkillLvs.Clear();
    }
}
