/*
 * Runs an endless-tower battle in which cards of one configured gender gain an extra skill.
 * SetCondition runs first and keeps the SexType condition. CreatBattleTeam uses it to grant the
 * skill to the starting attackers, and CreatLineup grants it to each reserve that steps in after a
 * death. CheckCondition turns the remaining time into 0 to 3 stars against the MaxTime conditions
 * and decides the result from them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using core;

/// <summary>
/// 单一性别副本
/// </summary>
public class GenderDungeon : EndlessDungeon
{
    private DungeonCondition genderCcondition;
    public GenderDungeon() : base()
    {
        battleType = BattleType.BattleNewGender;
       
    }

    /// <summary>
    /// Only the first SexType condition is kept. If none is configured, the field stays null and
    /// CreatBattleTeam logs an error without granting any skill.
    /// </summary>
    public override void SetCondition(List<int> conditionIdList, TowerEntranceType entrance)
    {
        base.SetCondition(conditionIdList, entrance);
        foreach (var item in conditionList)
        {
            if (item.refCondition.Condition == LevelCondition.SexType)
            {
                genderCcondition = item;
                break;
            }
        }
    }

    protected override void CheckCondition()
    {
        // The int cast drops the fraction of battleTime. With limitTime 120 and battleTime 50.7,
        // remainTime is 70.
        int remainTime = limitTime - (int)battleTime;
        totalStar = 0;
        int timeLimit1 = 0;
        int timeLimit2 = 0;
        List<int> arr = new List<int>();

        foreach (DungeonCondition item in ((EndlessDungeon)Singleton<DungeonMgr>.Instance.CurDungeon).conditionList)
        {
            if (item.refCondition.Condition == LevelCondition.MaxTime)
            {
                // Each MaxTime condition contributes its first argument as a threshold in seconds.
                arr.Add(int.Parse(item.refCondition.ArgumentList[0]));
            }
        }

        // The list is sorted ascending, so arr[0] is the lower threshold and gives the second
        // star.
        arr.Sort(Compare);
        // With no MaxTime conditions the thresholds fall back to 1 and 2. With thresholds 30 and
        // 60, a remainTime of 70 passes all three checks below and earns 3 stars.
        timeLimit1 = arr.Count > 0 ? arr[0] : 1;
        timeLimit2 = arr.Count > 1 ? arr[1] : 2;

        if (remainTime > 0)
        {
            totalStar++;
        }

        if (remainTime > timeLimit1)
        {
            totalStar++;
        }

        if (remainTime > timeLimit2)
        {
            totalStar++;
        }

        // Zero stars means the time ran out, so no star means a loss and any star means a win.
        if (totalStar == 0)
        {
            FailHandle();
        }
        else
        {
            VictoryHandle();
        }

   }

    /// <summary>
    /// Never returns 0, so equal values are also ordered as greater-or-less rather than equal.
    /// </summary>
    private int Compare(int value1, int value2)
    {
        if (value1 > value2)
        {
            return 1;
        }

        return -1;
    }

    protected override IEnumerator CreatBattleTeam(List<CardInfo> players, FightGroupType _groupType)
    {
        // Waits for the base team creation to finish, so attackObjList is filled before the gender
        // skill is handed out.
        yield return CoDelegator.Coroutine(base.CreatBattleTeam(players, _groupType));

        if (genderCcondition == null)
        {
            Debug.LogError("没有配置性别相关条件:" + dungeonId);
            yield break;
        }

        // Argument 0 is parsed as a GenderType name ignoring case, and argument 1 as the skill id
        // to grant.
        GenderType checkGender = (GenderType)System.Enum.Parse(typeof(GenderType), genderCcondition.refCondition.ArgumentList[0], true);
        int skillID = int.Parse(genderCcondition.refCondition.ArgumentList[1]);

        foreach (BaseFightObj fightObj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values)
        {
            RefCard cardData = RefCard.GetCardData(fightObj.cardId);
            // Cards with no card data are skipped and get no skill.
            if (cardData == null) continue;
            
            if (cardData.GenderType == checkGender)
            {
                fightObj.skillInfoMng.AddOneSkill(skillID);
            }
        }
    }

    /// <summary>
    /// Replaces a dead attacker with the first reserve card, which is removed from attackLineup.
    /// The new object takes the dead one's team, team index, stand index and current target, and
    /// appears at birthPos.
    /// </summary>
    protected override void CreatLineup(BaseFightObj dieObj)
    {
        if (attackLineup.Count <= 0) return;
        CardInfo info = attackLineup[0];
        attackLineup.RemoveAt(0);

        int skillId = Singleton<ObjectControlMgr>.Instance.GetTeamSkillId(dieObj.fightGroupType);
        int skillLv = Singleton<ObjectControlMgr>.Instance.GetTeamSkillLv(dieObj.fightGroupType);

        PlayerFightObj obj = new PlayerFightObj();
        obj.Init(Singleton<SidCreatMgr>.Instance.GetSid(),
            dieObj.fightGroupType, info, ((PlayerFightObj)dieObj).teamIndex, false,
            ((PlayerFightObj)dieObj).standIndex, skillId, skillLv, null);
        ((PlayerAI)obj.ai).selectTarget = ((PlayerAI)dieObj.ai).selectTarget;

        Vector3 tempPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByID(dungeonId, birthPos);
        Vector3 tempEular = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, birthPos);

        Singleton<ObjectControlMgr>.Instance.AddObj(obj, dieObj.fightGroupType);

        Send.SendMsg(SendType.CombatAttackBattleLineup, attackLineup);
        Send.SendMsg(SendType.CreatObj, obj.sid, obj.teamIndex, info, dieObj.fightGroupType);
        Send.SendMsg(SendType.CreatModel, obj.sid, obj.cardId, obj.teamIndex, tempPos, dieObj.fightGroupType, tempEular);
        Send.SendMsg(SendType.ChangeCurHpValue, obj.sid, (int)obj.CurHP, (int)obj.MaxHP);

        obj.AddEnergy(PluginSingleton<GeneralDefine>.Instance.LineUpInitialEnergy);

        List<int> buffIds = new List<int>();
        List<int> buffLvs = new List<int>();

        // The activity tower reads ActivityTowerMgr, and every other entrance reads
        // EndlessLevelMgr. Each buff is added at level 1.
        if (entrance != TowerEntranceType.ACTIVITY)
        {
            foreach (var item in PluginSingleton<EndlessLevelMgr>.Instance.progressInfo.buffIds)
            {
                RefEndlessStarSkill starRef = RefEndlessStarSkill.GetRef(item);
                if (starRef != null)
                {
                    buffIds.Add(starRef.SkillId);
                    buffLvs.Add(1);
                }
            }
        }
        else
        {
            foreach (var item in Singleton<ActivityTowerMgr>.Instance.progressInfo.buffIds)
            {
                RefEndlessStarSkill starRef = RefEndlessStarSkill.GetRef(item);
                if (starRef != null)
                {
                    buffIds.Add(starRef.SkillId);
                    buffLvs.Add(1);
                }
            }
        }

        // The star buffs are added before the gender skill, and only this new object gets them.
        obj.skillInfoMng.AddSkillList(buffIds, buffLvs);
        GenderType checkGender = (GenderType)System.Enum.Parse(typeof(GenderType), genderCcondition.refCondition.ArgumentList[0], true);
        int skillID = int.Parse(genderCcondition.refCondition.ArgumentList[1]);

        RefCard cardData = RefCard.GetCardData(obj.cardId);
        if (cardData == null) return;

        if (cardData.GenderType == checkGender)
        {
            obj.skillInfoMng.AddOneSkill(skillID);
        }
    }
}
