using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DataConfig;

/// <summary>
/// An endless-tower floor: a level with star conditions, each followed as the fight goes (the fight
/// window shows where they stand). When the last monster dies or the time runs out, CheckCondition
/// counts the stars and wins (at least one) or loses.
/// </summary>
public class EndlessDungeon : NormalDungeon
{
    public List<DungeonCondition> conditionList = new List<DungeonCondition>();
    public TowerEntranceType entrance;
    protected int totalStar;

    public EndlessDungeon()
    {
        dungeonType = DungeonType.EndlessTower;
        // A floor is a level with star conditions, timed as the hard levels are.
        limitTime = PluginSingleton<GeneralDefine>.Instance.HardNormalLimitTime;
    }

    public override IEnumerator Start()
    {
        yield return CoDelegator.Coroutine(base.Start());
        Send.SendMsg(SendType.OnChangeBattleCondition);
    }

    public virtual void SetCondition(List<int> conditionIdList, TowerEntranceType _entrance)
    {
        entrance = _entrance;
        Singleton<CombatMgr>.Instance.isEndless = true;
        conditionList.Clear();
        for (int i = 0; i < conditionIdList.Count; i++)
        {
            RefLevelCondition refCondition = RefLevelCondition.GetRef(conditionIdList[i]);
            if (refCondition != null)
            {
                conditionList.Add(new DungeonCondition(refCondition));
            }
        }
    }

    /// <summary>
    /// Finishing in time gives three stars less one for each condition the fight failed (at least
    /// one), as on a hard level; a floor not finished in time has none.
    /// </summary>
    protected virtual void CheckCondition()
    {
        RefreshConditionState(false);
        totalStar = limitTime - (int)battleTime > 0 ? Mathf.Max(1, 3 - conditionList.FindAll(condition => condition.state == DungeonConditionState.Failure).Count) : 0;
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
    /// Where each condition stands: a fallen hero or the clock fails one as the fight goes; at the
    /// end a won fight meets those still open (no hero falls: each one standing keeps the share of
    /// its health the argument names, in hundredths) and a lost one fails them. The fight window is
    /// told of each change.
    /// </summary>
    private void RefreshConditionState(bool end, bool won = false)
    {
        bool changed = false;
        foreach (DungeonCondition condition in conditionList)
        {
            if (condition.state != DungeonConditionState.Processing)
            {
                continue;
            }
            List<string> args = condition.refCondition.ArgumentList;
            int arg = 0;
            bool failed = false;
            switch (condition.refCondition.Condition)
            {
                case LevelCondition.REMAIN_ALL_MEMBERS:
                    arg = args.Count > 0 ? int.Parse(args[0]) : 0;
                    failed = deadCount > 0 || (end && new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.attackObjList.Values).Exists(obj => obj != null && obj.CurHP / obj.MaxHP < arg / 100.0f));
                    break;
                case LevelCondition.DEAD_PEOPLE_LESS_THAN:
                    failed = deadCount >= int.Parse(args[0]);
                    break;
                case LevelCondition.WITHIN_SPECIFIC_TIME:
                    failed = battleTime >= int.Parse(args[0]);
                    break;
                case LevelCondition.MaxTime:
                    failed = limitTime - (int)battleTime <= int.Parse(args[0]);
                    break;
            }
            DungeonConditionState state = failed || (end && !won) ? DungeonConditionState.Failure
                : end ? DungeonConditionState.Success : DungeonConditionState.Processing;
            if (state != condition.state)
            {
                condition.state = state;
                changed = true;
            }
        }
        if (changed)
        {
            Send.SendMsg(SendType.OnChangeBattleCondition);
        }
    }

    protected override void UpdateBattleTime()
    {
        base.UpdateBattleTime();
        if (startLimitTime && !ended)
        {
            RefreshConditionState(false);
        }
    }

    protected override void VictoryHandle()
    {
        RefreshConditionState(true, true);
        base.VictoryHandle();
    }

    protected override void FailHandle()
    {
        RefreshConditionState(true);
        base.FailHandle();
    }

    protected override void CheckDefenderDie(BaseFightObj obj)
    {
        if (killMobNum >= totalMobNum && !ended)
        {
            CheckCondition();
        }
    }

    protected override void LimitTimeEndHandle()
    {
        CheckCondition();
    }

    protected override void CheckStar()
    {
        starValue = totalStar;
    }
}
