/*
 * Runs a guild-final PvE fight on top of the normal dungeon. The constructor reads its time limit,
 * monster cap and wave delay from GeneralDefine, and also reads how much guild war time is left.
 * Start announces the attack lineup and then pauses the fight, so nothing runs until StartBattle
 * is called. Each defender death adds that card's CardExp to Score, and the Score setter pushes
 * the new total to the UI. Win and loss both submit the kill count and the truncated score. Each
 * player also gets an extra guild skill whose level comes from its own guild's PVP count level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using core;
using DataConfig;

public class GuildFinalPveOne : NormalDungeon
{
    /// <summary>
    /// Kept as a float but always sent as an int, so fractions are dropped; for example, 12.7 is
    /// sent as 12.
    /// </summary>
    protected float score;
    /// <summary>
    /// Guild war seconds left at the moment the dungeon is built; UpdateBattleTime subtracts whole
    /// elapsed seconds from it to drive the war countdown.
    /// </summary>
    public int totalWarTimeLimit;
    
    public GuildFinalPveOne()
    {
        dungeonType = DungeonType.GuildFinalPVEOne;

        //间隔时间
        limitTime = GeneralDefine.Instance.GuildFinalPveOneLimitTime;
        //允许的最大怪物数量
        limitMobNum = GeneralDefine.Instance.GuildFinalPveOneMaxMonsterNum;
        //刷新的间隔时间
        refreshWaveDelay = GeneralDefine.Instance.GuildFinalPveOneRefreshTime;
        score = 0;

        // Taken once at construction and not refreshed, so the war countdown depends only on
        // battleTime after this.
        totalWarTimeLimit = GuildWarMgr.Instance.guildWarInfo.GetRemainTime();
    }

    public override IEnumerator Start()
    {
        // Waits for the base start coroutine to finish, then announces the lineup and leaves the
        // fight paused until StartBattle.
        yield return CoDelegator.Coroutine(base.Start());
        //发送以哪边进攻的消息
        Send.SendMsg(SendType.ATTACK_FORMATION_CHANGE, new object[] {attackLineup});

        //暂停战斗
        started = false;
    }
    
    protected override void InitBattleTeam()
    {
        //用最近防守阵容
        battleTeam =
            new List<CardInfo>(CardTeamMgr.Instance.arenaTeam.recordBattle);
        
        // The list is a copy, so RemoveAll filters only this dungeon's team and leaves the arena
        // team's stored record untouched.
        battleTeam.RemoveAll(Predicate);
    }
    
    protected override void InitLineUp()
    {
        //用最近防守阵容
        attackLineup =
            new List<CardInfo>(CardTeamMgr.Instance.arenaTeam.recordReserve);
        
        attackLineup.RemoveAll(Predicate);
    }
    
    //开始战斗
    public void StartBattle()
    {
        // Resumes the fight that Start paused.
        started = true;
    }
    
    protected override void UpdateBattleTime()
    {
        // No time accumulates while the limit timer is off, so neither countdown moves.
        if (!startLimitTime)
        {
            return;
        }

        // Whole-second values before and after the frame's delta. For example, 4.9 plus 0.12 gives
        // before 4 and now 5, so the time messages go out once for each second boundary crossed.
        int before = (int) battleTime;
        battleTime += Time.deltaTime;
        int now = (int) battleTime;

        if (limitTime > 0 && before != now)
        {
            // For example, with limitTime 60 and now 5, the UI shows 55; the war countdown uses
            // the same now against totalWarTimeLimit.
            int entitle_time = limitTime - now;
            int guildowar_time = totalWarTimeLimit - now;
            Send.SendMsg(SendType.OnChangeBattleTime, new object[] {entitle_time});//刷新UI时间
            Send.SendMsg(SendType.OnChangeGuildWarTime, new object[]{guildowar_time});
            // Once the stage timer reaches zero, the base time-out handling takes over.
            if (entitle_time <= 0)
            {
                LimitTimeEndHandle();
            }
        }

        // Counts down only while battleTime is within WorldBossOverLimit; after that no
        // OnChangeWorldBossOverLimit message is sent.
        if ((int)battleTime <= GeneralDefine.Instance.WorldBossOverLimit)
        {
            Send.SendMsg(SendType.OnChangeWorldBossOverLimit, new object[] { GeneralDefine.Instance.WorldBossOverLimit - (int)battleTime });
        }
    }
    
    protected override void CheckDefenderDie(BaseFightObj obj)
    {
        RefCard refCard = RefCard.GetCardData(obj.cardId);
        // Goes through the Score property rather than the field, so every kill also sends
        // BOUT_SCORE.
        Score += refCard.CardExp;
        // killMobNum and totalMobNum come from the base dungeon; the ended check keeps a late
        // death from raising victory a second time.
        if (killMobNum == totalMobNum && !ended)
        {
            Send.SendMsg(SendType.MOB_DIE_ANIMTION, new object[] {obj.sid});
            VictoryHandle();
        }
    }
    
    protected override void PlayerExtraHandle(PlayerFightObj fightObj)
    {
        base.PlayerExtraHandle(fightObj);

        List<int> skill_ids = new List<int>();
        List<int> skill_lvs = new List<int>();

        //加城池战技能
        GuildBattlefield tfGuild = BaseWindowWrapper<GuildWarFinalWindow>.instance.battlefieldInfo;
        // Picks whichever battlefield side has the local player's guild id.
        GuildBattleInfo my_info = (tfGuild.attackGuild.guildId == GuildMgr.Instance.longGuildId ? tfGuild.attackGuild : tfGuild.defendGuild);
        // A level of 0 or less adds no skill, so AddSkillList may get empty lists.
        int post_x_percent = my_info.GetPVPCountLevel();
        if (post_x_percent > 0) {
            skill_ids.Add(GeneralDefine.Instance.GuildFinalPVPSkillID);
            skill_lvs.Add(post_x_percent);
        }

        fightObj.skillInfoMng.AddSkillList(skill_ids, skill_lvs);
    }
    
    protected override void SendWinMsg()
    {
        // Win and loss send the same payload; the score is truncated toward zero.
        CombatMgr.Instance.Send_CommitGuildFinalFight(killMobNum, (int) score);
    }

    protected override void SendLostMsg()
    {
        CombatMgr.Instance.Send_CommitGuildFinalFight(killMobNum, (int) score);
    }
    
    #region 属性   

    public float Score
    {
        get { return score; }
        // Every assignment, including those from CheckDefenderDie, sends the new integer score to
        // the UI.
        set
        {
            score = value;
            Send.SendMsg(SendType.BOUT_SCORE, new object[] {(int) score});
        }
    }

    #endregion

}
