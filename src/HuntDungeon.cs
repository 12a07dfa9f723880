/*
 * Runs a hunt variant of the endless dungeon with one mob at a time. It rates the run from 0 to 3
 * stars by comparing the seconds left with the current dungeon's WITHIN_SPECIFIC_TIME thresholds.
 * Zero stars means failure; any other count means victory.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using core;
using DataConfig;

public class HuntDungeon : EndlessDungeon
{
    public HuntDungeon()
    {
        battleType = BattleType.HUNTING;

        // At most one monster may be present at a time.
        limitMobNum = 1;
    }

    protected override void CheckCondition()
    {
        int lastSecond = limitTime - (int)battleTime;

        totalStar = 0;

        int condition_2 = 0;

        int condition_3 = 0;
        List<int> timelist = new List<int>();

        // Reads the conditions of the current dungeon from DungeonMgr, cast to EndlessDungeon, not
        // of this object.
        foreach (DungeonCondition conditoin in ((EndlessDungeon)DungeonMgr.Instance.CurDungeon).conditionList)
        {
            if (conditoin.refCondition.Condition == LevelCondition.WITHIN_SPECIFIC_TIME)
                timelist.Add(int.Parse(conditoin.refCondition.ArgumentList[0]));
        }
        timelist.Sort(Compare);
        // The thresholds are sorted ascending, and defaults of 1 and 2 fill in when they are
        // missing. For example, limit 120, battleTime 80.5 and thresholds 30 and 60 give
        // lastSecond 40, which scores 2 stars.
        condition_2 = timelist.Count > 0 ? timelist[0] : 1;
        condition_3 = timelist.Count > 1 ? timelist[1] : 2;

        //通过(1星)
        if (lastSecond > 0)
        {
            totalStar += 1;

        }

        //如果含有条件Y
        if (lastSecond > condition_2)
        {
            totalStar += 1;
        }

        //如果含有条件Z
        if (lastSecond > condition_3)
        {
            totalStar+=1;
        }

        if (totalStar==0)
        {
            FailHandle();
        }
        else
        {
            VictoryHandle();
        }
    }

    /// <summary>
    /// Orders thresholds in ascending order for the Sort call above.
    /// </summary>
    int Compare(int value1,int value2)
    {
        if (value1 > value2)
            return 1;
        else return -1;
    }
}
