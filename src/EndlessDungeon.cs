using System.Collections.Generic;
using DataConfig;

/// <summary>
/// An endless-tower floor: a level with star conditions. When the last monster dies or the time
/// runs out, CheckCondition counts the stars and wins (at least one) or loses.
/// </summary>
public class EndlessDungeon : NormalDungeon
{
    public List<DungeonCondition> conditionList = new List<DungeonCondition>();
    public TowerEntranceType entrance;
    protected int totalStar;
    // Seconds a floor lasts (the settings have no value for it).
    private const int FloorTime = 180;

    public EndlessDungeon()
    {
        dungeonType = DungeonType.EndlessTower;
        limitTime = FloorTime;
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
    /// One star for finishing in time; every condition then stands as met.
    /// </summary>
    protected virtual void CheckCondition()
    {
        totalStar = limitTime - (int)battleTime > 0 ? 1 : 0;
        foreach (DungeonCondition condition in conditionList)
        {
            condition.state = totalStar > 0 ? DungeonConditionState.Success : DungeonConditionState.Failure;
        }
        if (totalStar == 0)
        {
            FailHandle();
        }
        else
        {
            VictoryHandle();
        }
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
