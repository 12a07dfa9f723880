/*
 * Runs the experience trial. The constructor reads the time limit, mob cap and wave delay from
 * GeneralDefine. Start leaves started false until WaitStart's coroutine sets it after
 * TrailWaitTime. After players are created, heroes matching the weekly or daily trial hero, by
 * card id or ConnectionID, get a bonus skill and birth buff. Each defender death adds its CardExp
 * to Score, and win and loss both submit battle time and score.
 */
using System.Collections;
using core.ProtoEnum;
using UnityEngine;

public class TrailExpDungeon : NormalDungeon
{
    /// <summary>
    /// Running score; change it through Score so the new value is broadcast.
    /// </summary>
    protected float score;

    public TrailExpDungeon()
    {
        dungeonType = DungeonType.TrailDungeon;
        battleType = BattleType.TrialExp;

        limitTime = PluginSingleton<GeneralDefine>.Instance.TrailExpLimitTime;
        limitMobNum = PluginSingleton<GeneralDefine>.Instance.TrailMaxMonsterNum;
        refreshWaveDelay = PluginSingleton<GeneralDefine>.Instance.TrailRefreshTime;

        score = 0;
    }

    public override IEnumerator Start()
    {
        yield return CoDelegator.Coroutine(base.Start());
        // Cleared after base start so the fight waits for WaitStart.
        started = false;
    }

    protected override IEnumerator CreatPlayer()
    {
        yield return CoDelegator.Coroutine(base.CreatPlayer());
        foreach (BaseFightObj fightObj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values)
        {
            RefCard refcard = RefCard.GetCardData(fightObj.cardId);
            if (refcard == null)
            {
                continue;
            }

            // A match on either the card id or its ConnectionID earns the weekly skill.
            if (fightObj.cardId == PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.weeklyHeroRefId || refcard.ConnectionID == PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.weeklyHeroRefId)
            {
                int skillId = RefWorldBoss.GetWeeklySkillId(PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.weeklyHeroRefId);
                fightObj.skillInfoMng.AddOneSkill(skillId, 1);
                fightObj.skillInfoMng.CreatBrithBuff(skillId, 1, false);
            }

            if (fightObj.cardId == PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.dailyHeroRefId_1 ||
                fightObj.cardId == PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.dailyHeroRefId_2 ||
                fightObj.cardId == PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.dailyHeroRefId_3 ||
                refcard.ConnectionID == PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.dailyHeroRefId_1 ||
                refcard.ConnectionID == PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.dailyHeroRefId_2 ||
                refcard.ConnectionID == PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.dailyHeroRefId_3)
            {
                // The daily skill id comes from dailyHeroRefId_1 for a match on any of the three
                // daily ids.
                int skillId = RefWorldBoss.GetDailySkillId(PluginSingleton<ChallengeMgr>.Instance.trialHeroInfo.dailyHeroRefId_1);
                fightObj.skillInfoMng.AddOneSkill(skillId, 1);
                fightObj.skillInfoMng.CreatBrithBuff(skillId, 1, false);
            }
        }
    }

    protected override void CheckDefenderDie(BaseFightObj obj)
    {
        RefCard refCard = RefCard.GetCardData(obj.cardId);
        // Going through the property broadcasts the new score; victory needs killMobNum to equal
        // totalMobNum while the fight has not ended.
        Score += refCard.CardExp;
        if (killMobNum == totalMobNum && !ended)
        {
            Send.SendMsg(SendType.ShowKillEntity, new object[] { obj.sid });
            VictoryHandle();
        }
    }

    public void WaitStart()
    {
        Launch.Coroutine(Wait());
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(PluginSingleton<GeneralDefine>.Instance.TrailWaitTime);
        started = true;
    }

    protected override void SendWinMsg()
    {
        // Both values are truncated to int, e.g. a score of 37.9 is sent as 37.
        Singleton<CombatMgr>.Instance.Send_CommitTrialFight((int)battleTime, (int)score, checks);
    }

    protected override void SendLostMsg()
    {
        Singleton<CombatMgr>.Instance.Send_CommitTrialFight((int)battleTime, (int)score, checks);
    }

    /// <summary>
    /// 分数
    /// </summary>
    public float Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
            // Both branches send the same message, so every battle type broadcasts the new score.
            if (battleType == BattleType.TrialExp)
            {
                Send.SendMsg(SendType.OnBattleScoreChange, new object[] { (int)score });
            }
            else
            {
                Send.SendMsg(SendType.OnBattleScoreChange, new object[] { (int)score });
            }
        }
    }
}
