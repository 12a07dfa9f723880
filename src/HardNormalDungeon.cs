/*
 * Runs a hard-mode stage that awards stars from its level conditions. Init looks for the
 * monster-kill condition; if its first argument is 1, victory then needs every mob dead. Each
 * attacker death adds that unit's MaxHP to a running total used by the team-HP condition.
 * CheckStar starts at three stars and takes one off for each failed condition. It fills descList
 * and successList in step, so each index holds one condition's text and result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using core;
using DataConfig;
using System;

//困难关卡
public class HardNormalDungeon : NormalDungeon
{
    /// <summary>
    /// Added to the team max-HP total in the MEMBER_HP_LESS_THAN check, together with the attackers
    /// still listed.
    /// </summary>
    private float deadPlayerHp; //死亡玩家总生命
    private bool killAllMonster = false; //是否条件为击杀所有怪物
    
    /// <summary>
    /// Condition texts from CheckStar, in the same order as successList.
    /// </summary>
    public List<string> descList = new List<string>();
    /// <summary>
    /// Pass or fail for each entry of descList at the same index.
    /// </summary>
    public List<bool> successList = new List<bool>();
    
    public HardNormalDungeon()
    {
        dungeonType = DungeonType.HardNormal;
        battleType = BattleType.DUNGEON_HARD;
        limitTime = GeneralDefine.Instance.HardNormalLimitTime;
    }

    public override void Init(int _levelId, string _staticPos, string _birthPos)
    {
        base.Init(_levelId, _staticPos, _birthPos);

        // Looked up after base.Init; with no level data, killAllMonster stays false.
        RefLevel refLevel = RefLevel.GetRefLevel(dungeonId);

        if (refLevel == null)
        {
            return;
        }

        for (int i = 0; i < refLevel.ConditionList.Count; i++)
        {
            RefLevelCondition refCon = RefLevelCondition.GetRef(refLevel.ConditionList[i]);
            
            if (refCon == null)
            {
                continue;
            }

            // Only the first monster-kill condition is read, because of the break below.
            if(refCon.Condition != LevelCondition.KILLED_MONSTERS_AMOUNT)
            {
                continue;
            }

            // A missing argument counts as 0, which leaves killAllMonster false; a non-numeric
            // argument makes int.Parse throw.
            int arg = refCon.ArgumentList.Count > 0 ? int.Parse(refCon.ArgumentList[0]) : 0;
            killAllMonster = arg == 1;
            break;
        }
    }

    protected override void CheckAttackerDie(BaseFightObj obj)
    {
        base.CheckAttackerDie(obj);
        deadPlayerHp += obj.MaxHP;
    }
    
    protected override void CheckDefenderDie(BaseFightObj obj)
    {
        // Without the kill-all rule, the base defender-death handling decides victory.
        if (!killAllMonster)
        {
            base.CheckDefenderDie(obj);
            return;
        }

        // With the kill-all rule, victory comes only once the kill count reaches the total.
        if (killMobNum == totalMobNum && !ended)
        {
            Send.SendMsg(SendType.MOB_DIE_ANIMTION, new object[] {obj.sid});
            VictoryHandle();
        }
    }

    protected override void CheckStar()
    {
        descList.Clear();
        successList.Clear();
        
        RefLevel refLevel = RefLevel.GetRefLevel(dungeonId);

        if (refLevel == null)
        {
            base.CheckStar();
            return;
        }
        
        // With fewer than three conditions, star rating falls back to the base logic, and both
        // lists stay empty because they were just cleared.
        if(refLevel.ConditionList.Count<3)
        {
            base.CheckStar();
            Debug.LogError("条件不足三个，无法正常判断，使用普通关卡逻辑");
            return;
        }
        
        starValue = 3;

        for (int i = 0; i < refLevel.ConditionList.Count; i++)
        {
            RefLevelCondition refCon = RefLevelCondition.GetRef(refLevel.ConditionList[i]);
            
            
            if (refCon == null)
            {
                continue;
            }

            // The monster-kill condition is exempt because its case always passes; a condition
            // skipped here gets no list entry and costs no star.
            if (refCon.ArgumentList.Count == 0 && refCon.Condition != LevelCondition.KILLED_MONSTERS_AMOUNT)
            {
                Debug.LogError("参数没填：" + refLevel.ConditionList[i]);
                continue;
            }
            
            int arg = refCon.ArgumentList.Count > 0 ? int.Parse(refCon.ArgumentList[0]) : 0;
            string comment = refCon.GetComment();
            bool true_or_false = true;
            switch (refCon.Condition)
            {
                case LevelCondition.REMAIN_ALL_MEMBERS: //角色全部存活

                    // Any death fails this check. Otherwise every listed attacker must keep at
                    // least arg percent of its HP; for example, arg 80 means a ratio of 0.8.
                    if (deadCount > 0)
                    {
                        true_or_false = false;
                    }
                    else
                    {
                        foreach (BaseFightObj fightObj in ObjectControlMgr.Instance.attackObjList.Values)
                        {
                            if (fightObj == null)
                            {
                                continue;
                            }

                            if (fightObj.CurHP/fightObj.MaxHP < arg/100.0f)
                            {
                                true_or_false=false;
                            }
                        }
                    }
                    
                    break;
                case LevelCondition.DEAD_PEOPLE_LESS_THAN: //死亡角色少于

                    // For example, with arg 2, zero or one death passes and two deaths fail.
                    if(deadCount >= arg)
                    {
                        true_or_false = false;
                    }
                    
                    break;
                case LevelCondition.WITHIN_SPECIFIC_TIME: //是否在Xs内通关
                    
                    // battleTime is in seconds; for example, with arg 60 the stage must end before
                    // 60 seconds.
                    if(battleTime >= arg)
                    {
                        true_or_false = false;
                    }

                    break;
                // Always passes, but still gets an entry in both lists.
                case LevelCondition.KILLED_MONSTERS_AMOUNT:
                    break;
                case LevelCondition.MEMBER_HP_LESS_THAN:
                    //这个判断的是整个队伍的血量，而不是单独某个角色的血量
                    float curSum = 0;
                    // For example, one dead unit with 1000 max HP, plus living units at 1500 of
                    // 2000, gives 1500/3000 = 0.5, which fails when arg is 60.
                    float maxSum = deadPlayerHp;
                    foreach (BaseFightObj fightObj in ObjectControlMgr.Instance.attackObjList.Values)
                    {
                        if (fightObj == null)
                        {
                            continue;
                        }

                        curSum += fightObj.CurHP;
                        maxSum += fightObj.MaxHP;
                    }
                    
                    if (curSum / maxSum < arg/100.0f)
                    {
                        true_or_false = false;
                    }
                    
                    break;
                default:
                    // An unknown condition is skipped through continue: no star is taken and no
                    // list entry is added.
                    Debug.LogError("未处理的类型："+refCon.Condition);
                    continue;
            }

            if (!true_or_false)
            {
                starValue--;
            }
            
            descList.Add(comment);
            successList.Add(true_or_false);
        }

    }
}
