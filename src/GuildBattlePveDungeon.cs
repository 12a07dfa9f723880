/*
 * Runs the PVE fight of the guild war, using the server-sent reserve list as replacements. Start
 * leaves started false so the fight waits until StartBattle turns on automatic casting and
 * targeting for each attacker. UpdateBattleTime sends two countdowns, one for this fight and one
 * for the whole war, and OverFightHandle kills the whole attacking side when the challenge fails.
 */
using System.Collections;
using System.Collections.Generic;
using core;
using UnityEngine;
using core.ProtoEnum;

/// <summary>
/// 公会战PVE副本
/// </summary>
public class GuildBattlePveDungeon : NormalDungeon
{
    /// <summary>
    /// Read in UpdateBattleTime to count down the whole guild war alongside this fight's own limit.
    /// </summary>
    public int totalWarTimeLimit;

    public GuildBattlePveDungeon() : base()
    {
        dungeonType = DungeonType.GuildWarPveDungeon;
        limitTime = PluginSingleton<GeneralDefine>.Instance.GuildWarPVEFightTime;
        limitMobNum = 1;
        refreshWaveDelay = PluginSingleton<GeneralDefine>.Instance.TrailRefreshTime;
    }

    public override IEnumerator Start()
    {
        yield return CoDelegator.Coroutine(base.Start());

        Send.SendMsg(SendType.CombatAttackBattleLineup, attackLineup);
        // Set after base.Start so the fight stays idle until StartBattle is called.
        started = false;
    }

    protected override void InitLineUp()
    {
        //直接加载服务器发过来的替补列表
        attackLineup = new List<CardInfo>(PluginSingleton<CardTeamMgr>.Instance.normalTeam.recordReserve);
        // Predicate filters the copied reserve list; the copy keeps CardTeamMgr's own list
        // unchanged.
        attackLineup.RemoveAll(Predicate);
    }

    public void StartBattle()
    {
        started = true;
        foreach (BaseFightObj fightObj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values)
        {
            fightObj.ai.autoCastSkill = true;
     
            ((PlayerAI)fightObj.ai).autoSelect = true;
        }
    }

    protected override void UpdateBattleTime()
    {
        if (!startLimitTime)
        {
            return;
        }

        // Messages go out once per whole second. If battleTime moves from 9.98 to 10.01, lastTime
        // is 9 and curTime is 10, so remainTime (limitTime - 10) and the war total
        // (totalWarTimeLimit - 10) are each sent once.
        int lastTime = (int)battleTime;
        battleTime += Time.deltaTime;

        int curTime = (int)battleTime;

        if (limitTime > 0 && lastTime != curTime)
        {
            int remainTime = limitTime - curTime;
            int totalTime = totalWarTimeLimit - curTime;


            Send.SendMsg(SendType.OnChangeBattleTime, remainTime);
            Send.SendMsg(SendType.OnChangeGuildWarTime,totalTime);

            if (remainTime <= 0)
            {
                LimitTimeEndHandle();
            }
        }

        // Unlike the countdowns above, this one is sent every frame while battleTime has not
        // passed WorldBossOverLimit.
        if ((int)battleTime <= PluginSingleton<GeneralDefine>.Instance.WorldBossOverLimit)
        {
            Send.SendMsg(SendType.OnChangeWorldBossOverLimit, PluginSingleton<GeneralDefine>.Instance.WorldBossOverLimit - (int)battleTime);
        }
    }

    protected override void SendWinMsg()
    {
        Singleton<ArenaCombatMgr>.Instance.Send_CommitGuildWarFight(FightResult.WIN, checks);
    }

    protected override void SendLostMsg()
    {
        Singleton<ArenaCombatMgr>.Instance.Send_CommitGuildWarFight(FightResult.LOSE, checks);
    }

    /// <summary>
    /// 挑战失败结算
    /// </summary>
    public void OverFightHandle()
    {
        KillPlayer();
    }

    private void KillPlayer()
    {
        // Loops over a snapshot, so changes to attackObjList during the loop do not affect which
        // objects are visited.
        List<BaseFightObj> players = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.attackObjList.Values);
        foreach (BaseFightObj fightObj in players)
        {
            AttackResultInfo info = new AttackResultInfo();
            info.result = AttackResult.DEAD;
            // The DEAD event reports the object's remaining HP as its damage value, before HP is
            // set to 0.
            info.resultValue = (int)fightObj.CurHP;

            foreach (var skillInfo in fightObj.skillInfoMng.skillActualInfoList.Values)
            {
                if (skillInfo != null)
                {
                    skillInfo.CanCast = false;
                }
            }
            Send.SendMsg(SendType.CombatEvent, fightObj.sid, info, false);
            fightObj.CurHP = 0;

        }
    }

   
}
