using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PvE fight's shared state (the level, its boss, the HUD toggles, gold and damage) and its
/// requests: a level's begin (5/4) and the results of a level (5/5), a trial (5/81), a guild
/// dungeon level (16/66) and a guild-final PvE fight (10/84). The fight runs on the client: a level
/// starts as its begin is sent (the dungeon bus message 9, as DungeonMgr.StartDungeon sends it) and
/// a commit shows the result the fight reached; the server answers with what the fight changed
/// (energy, gold, exp, the finals score, the mines held).
/// </summary>
public class CombatMgr : Singleton<CombatMgr>
{
    public int currentLevelID;
    public DungeonType dungeonType;
    public int curGold;
    public int curTrailDamage;
    public bool lastAutoBattle;
    public bool lastAutoSkill;

    // The boss of the fight: its card, level (0: the card's own) and the tower's boss level.
    public int bossRefID;
    public int bossLevel;
    public int towerBossLevel;
    public bool isEndless;
    public bool isEndlessBoss;
    public bool isEndLessSingular;
    public List<core.BossLevelDamageInfo.data> bossDamage = new List<core.BossLevelDamageInfo.data>();

    public void Init()
    {
        Clear();
        WinMsg.RegisterMsg(WinMsgType.DungeonEndShow, OnDungeonEndShow);
    }

    public void Clear()
    {
        currentLevelID = 0;
        curGold = 0;
        curTrailDamage = 0;
        bossRefID = 0;
        bossLevel = 0;
        towerBossLevel = 0;
        isEndless = false;
        isEndlessBoss = false;
        isEndLessSingular = false;
        bossDamage.Clear();
    }

    /// <summary>
    /// Begins the level's fight with the saved team (the server answers with the energy spent) and
    /// starts it. As the arena's fights begin, the fight's screen is recorded over the team's, so the
    /// team save's reply, returning from the team window, only closes that window and leaves the
    /// fight open.
    /// </summary>
    public void Send_Fight(int levelId, bool useTeam)
    {
        currentLevelID = levelId;
        Launch.session.Send(make_C0504_BeginLevelFight.Make(levelId, useTeam));
        WindowManager.Instance.OpenAndRecordAllOpen<CombatWindow>();
        Singleton<DungeonMgr>.Instance.StartDungeon(levelId);
    }

    /// <summary>
    /// Starts a guild-final PvE fight: 1 is the many-fighter fight (bus 27), 2 the single (bus 26),
    /// on the guild final's configured level.
    /// </summary>
    public void Send_BeginGuildFinalFight(int type)
    {
        int levelId = type == 1 ? PluginSingleton<GeneralDefine>.Instance.GuildFinalMultiLevelID : PluginSingleton<GeneralDefine>.Instance.GuildFinalSingleLevelID;
        currentLevelID = levelId;
        // As the guild war's empty stronghold does: the fight's screen is recorded over the finals'
        // PvE screen, which it goes back to at the end.
        WindowManager.Instance.OpenAndRecordAllOpen<CombatWindow>();
        Send.SendMsg(type == 1 ? (SendType)27 : (SendType)26, levelId);
    }

    /// <summary>
    /// A level's result: won with its stars, or lost.
    /// </summary>
    public void Send_CommitFight(bool win, int star, List<core.FightCheck.data> checks)
    {
        Launch.session.Send(make_C0505_CommitLevelFight.Make(currentLevelID, win, star, checks));
        Commit(win, star);
    }

    /// <summary>
    /// A trial's result: won when it reached a win (its stars), lost when its time ran out.
    /// </summary>
    public void Send_CommitTrialFight(int battleTime, int score, List<core.FightCheck.data> checks)
    {
        Launch.session.Send(make_C0551_CommitTrialFight.Make(currentLevelID, battleTime, score, checks));
        Commit(((NormalDungeon)Singleton<DungeonMgr>.Instance.CurDungeon).starValue > 0, score);
    }

    public void Send_SearchFight(int result, float damage, List<BaseFightObj> mobList, List<core.FightCheck.data> checks)
    {
        Commit(result == 0, (int)damage);
    }

    /// <summary>
    /// A guild dungeon's level, with its monsters' health left: won when they are all dead, which
    /// goes back to the guild hall (the return to the guild, bus 34); a loss shows LoseWindow.
    /// </summary>
    public void Send_CommitGuildDungeonFight(List<BaseFightObj> mobList, List<core.FightCheck.data> checks)
    {
        Launch.session.Send(make_C1042_CommitGuildDungeonFight.Make(currentLevelID, mobList.ConvertAll(mob => new core.GuildLevelMob.data
        {
            mobId = mob.cardId, refreshId = mob.RefreshId, curHp = (int)mob.CurHP, maxHp = (int)mob.MaxHP
        }), checks));
        if (mobList.TrueForAll(mob => mob.IsDeath()))
        {
            Send.SendMsg(SendType.GuildStage, new System.Action(GuildStage.EnterGuildStage));
            return;
        }
        Commit(false, 0);
    }

    /// <summary>
    /// A guild-final PvE fight ends the same won or lost: its kills and score (the monsters' card
    /// exp, shown on the fight screen) are its result. The player goes back to the guild hall's
    /// finals PvE screen, which shows the player's finals score and rank.
    /// </summary>
    public void Send_CommitGuildFinalFight(int killCount, int score)
    {
        Launch.session.Send(make_C0a54_GuildFinals_CommitPVEFight.Make(currentLevelID, killCount, score));
        Send.SendMsg(SendType.GuildStage, new System.Action(WindowManager.Instance.OpenRecordAndCloseAll<CombatWindow>));
    }

    /// <summary>
    /// Shows the result: a loss opens LoseWindow over the fight; a win goes back to
    /// the city (the game has no victory screen).
    /// </summary>
    private void Commit(bool win, int score)
    {
        Debug.Log("Fight committed: level " + currentLevelID + (win ? " won" : " lost") + ", score " + score);
        if (win)
        {
            Send.SendMsg(SendType.Restrict);
        }
        else
        {
            BaseWindowWrapper<LoseWindow>.instance.OpenLoseWindow();
        }
    }

    /// <summary>
    /// A story level won (BaseDungeon.DelayHandle): the levels have no end-of-level scene, so the
    /// fight goes straight on to its end (_objs: level id, then the end to run).
    /// </summary>
    private void OnDungeonEndShow(object[] _objs)
    {
        ((EventDelegate.Callback)_objs[1])();
    }
}
