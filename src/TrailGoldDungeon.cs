/*
 * Gold trial variant of the experience trial: every spawn is a chest carrying gold based on the
 * team level, and the submitted score is scaled by TrialScoreDamageFactor.
 */
using UnityEngine;

public class TrailGoldDungeon : TrailExpDungeon
{
    public TrailGoldDungeon()
    {
        dungeonType = DungeonType.TrailDungeon;
        battleType = BattleType.TrialGold;

        limitTime = PluginSingleton<GeneralDefine>.Instance.TrailGoldLimitTime;
    }

    /// <summary>
    /// Replaces base mob creation entirely.
    /// </summary>
    protected override void CreatOneMob(RefRefreshMob temp)
    {
        ChestFightObj obj = new ChestFightObj();
        // Random.Range with int bounds excludes the upper bound, so any valid index of MobID and
        // Pos can be picked.
        int mobId = temp.MobID[Random.Range(0, temp.MobID.Count)];
        string point = temp.Pos[Random.Range(0, temp.Pos.Count)];
        bool isBoss = bossId == mobId;
        obj.Init(Singleton<SidCreatMgr>.Instance.GetSid(), mobId);
        // E.g. TrailDropGoldFactor 2 and team level 30 give 60 for the first value, and with
        // TrailGoldFactor 1.5 the second is 90, truncated to int.
        obj.InitGoldInfo(PluginSingleton<GeneralDefine>.Instance.TrailDropGoldFactor * PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel,
            (int)(PluginSingleton<GeneralDefine>.Instance.TrailDropGoldFactor * PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel * PluginSingleton<GeneralDefine>.Instance.TrailGoldFactor));
        obj.group = temp.Group;
        obj.isBoss = isBoss;
        obj.RefreshId = temp.ID;
        Vector3 birthPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByID(temp.DungeonID, point);
        Vector3 birthEular = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(temp.DungeonID, point);
        Singleton<ObjectControlMgr>.Instance.AddObj(obj, FightGroupType.Defend);
        // The view is told whether this chest is the boss.
        Send.SendMsg(SendType.CreatViewMob, new object[] { obj.sid, obj.cardId, birthPos, bossId == obj.cardId, birthEular });
        ((MobAI)obj.ai).SetBirthPos(birthPos);
    }

    protected override void SendWinMsg()
    {
        // The raw score is kept as curTrailDamage, while the server receives the score multiplied
        // by TrialScoreDamageFactor and truncated.
        Singleton<CombatMgr>.Instance.curTrailDamage = (int)score;
        Singleton<CombatMgr>.Instance.Send_CommitTrialFight((int)battleTime, (int)(score * PluginSingleton<GeneralDefine>.Instance.TrialScoreDamageFactor), checks);
    }

    protected override void SendLostMsg()
    {
        Singleton<CombatMgr>.Instance.curTrailDamage = (int)score;
        Singleton<CombatMgr>.Instance.Send_CommitTrialFight((int)battleTime, (int)(score * PluginSingleton<GeneralDefine>.Instance.TrialScoreDamageFactor), checks);
    }
}
