/*
 * Runs the many-monster stage of the cross-server guild final. It reuses GuildFinalPveOne with its
 * own time limit, monster cap and wave delay, and commits kills and score.
 */
using UnityEngine;

//跨服赛满怪
public class GuildFinalPveMore : GuildFinalPveOne
{

    public GuildFinalPveMore()
        : base()
    {
        dungeonType = DungeonType.GuildFinalPveMore;
        limitTime = PluginSingleton<GeneralDefine>.Instance.GuildFinalPveMoreLimitTime;
        this.limitMobNum = PluginSingleton<GeneralDefine>.Instance.GuildFinalPveMoreMaxMonsterNum;
        this.refreshWaveDelay = PluginSingleton<GeneralDefine>.Instance.GuildFinalPveMoreRefreshTime;
        // Score starts at 0; win and loss commit the same kill count and score.
        score = 0;
    }

    protected override void SendWinMsg()
    {
        Singleton<CombatMgr>.Instance.Send_CommitGuildFinalFight(killMobNum, (int)score);
    }

    protected override void SendLostMsg()
    {
        Singleton<CombatMgr>.Instance.Send_CommitGuildFinalFight(killMobNum, (int)score);
    }
}
