/*
 * Runs a fight against a preset set of mobs and tracks a shared health pool for the player side
 * that starts at remainHp. Mob health is copied from allMobList when each mob is set up, and
 * refresh entries whose saved mob is at zero health are never spawned. GetRemainHp works out the
 * pool from health lost by living players plus the full max health of fallen ones (summed in
 * CheckAttackerDie), and OnHpChange rebroadcasts it with totalHp on each NotifyRemainHp message.
 * Victory comes when kills reach the number of mobs actually spawned, and the win or loss report
 * sends the pool spent plus a snapshot of the defenders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using core.ProtoEnum;

public class SearchDungeon : NormalDungeon
{
    /// <summary>
    /// Snapshot of the defenders, taken in VictoryHandle or FailHandle before the base handler
    /// runs, and passed to the server with the result.
    /// </summary>
    private List<BaseFightObj> battleMobList;
    private List<GuildLevelMobInfo> allMobList;
    /// <summary>
    /// Pool value at the start of the fight; the baseline for both GetRemainHp and the amount spent
    /// sent in SendWinMsg and SendLostMsg.
    /// </summary>
    int remainHp;
    int totalHp;
    /// <summary>
    /// Last pool value computed by OnHpChange; it only changes when a NotifyRemainHp message
    /// arrives.
    /// </summary>
    int curRemainHp;
    /// <summary>
    /// Full max health of every player attacker that has died, added in CheckAttackerDie.
    /// </summary>
    int deadPlayerHp;
    /// <summary>
    /// Count of mobs actually spawned by CreatOneMob; CheckDefenderDie compares killMobNum against
    /// it.
    /// </summary>
    int creatAliveMob;

    public SearchDungeon(List<GuildLevelMobInfo> _allMobList, int _remainHp, int _totalHp)
    {
        dungeonType = DungeonType.Search;
        allMobList = _allMobList;
        remainHp = _remainHp;
        totalHp = _totalHp;
        // Starting equal to remainHp means a result sent before any NotifyRemainHp reports zero
        // spent.
        curRemainHp = remainHp;
    }

    public override IEnumerator Start()
    {
        yield return CoDelegator.Coroutine(base.Start());
        // Pushes the starting pool to listeners once base setup has finished.
        Send.SendMsg(SendType.OnChangeRemainHp, new object[] { curRemainHp, totalHp });
    }


    protected override void EndDungeon()
    {
        base.EndDungeon();
    }

    protected override void InitMsg()
    {
        base.InitMsg();
        // Paired with the unregister in ClearMsg.
        Send.RegisterMsg(SendType.NotifyRemainHp, OnHpChange);
    }


    protected override void ClearMsg()
    {
        base.ClearMsg();
        Send.UnregisterMsg(SendType.NotifyRemainHp, OnHpChange);
    }

    protected override void InitBattleTeam()
    {
        // Works on a new list copied from the normal team's recordBattle, so RemoveAll here leaves
        // the team manager's list unchanged.
        battleTeam = new List<CardInfo>(PluginSingleton<CardTeamMgr>.Instance.GetTeam(TeamType.Normal).recordBattle);
        battleTeam.RemoveAll(Predicate);
    }

    protected override void CreatOneMob(RefRefreshMob temp)
    {
        // A refresh entry is skipped if any matching info has curHp 0; for example, entry ID 7
        // saved at zero health returns early and is neither counted nor created. Entries with no
        // matching info are still spawned.
        for (int i = 0; i < allMobList.Count; i++)
        {
            GuildLevelMobInfo info = allMobList[i];
            if (info == null)
            {
                continue;
            }
            if (info.refreshData.ID == temp.ID && info.curHp == 0)
            {
                return;
            }
        }
        // Counted before base creation so the victory check matches the number of mobs spawned.
        ++creatAliveMob;
        base.CreatOneMob(temp);
    }

    protected override void MobExtraHandle(MobFightObj mobObj)
    {
        base.MobExtraHandle(mobObj);
        // After base setup, max and current health are overwritten from the saved info with the
        // same refresh ID; if several entries match, the last one wins.
        for (int i = 0; i < allMobList.Count; i++)
        {
            GuildLevelMobInfo info = allMobList[i];
            if (info == null)
            {
                continue;
            }
            if (info.refreshData.ID == mobObj.RefreshId)
            {
                mobObj.BaseMaxHp = info.maxHp;
                mobObj.CurHP = info.curHp;
            }
        }
    }

    private void OnHpChange(object[] _objs)
    {
        curRemainHp = GetRemainHp();
        Send.SendMsg(SendType.OnChangeRemainHp, new object[] { curRemainHp, totalHp });
    }


    /// <summary>
    /// Add the full max health of a fallen player attacker, because GetRemainHp only sees living attackers
    /// and would otherwise drop its loss.
    /// </summary>
    protected override void CheckAttackerDie(BaseFightObj obj)
    {
        // Only player roles feed the pool; other attackers are ignored.
        if (obj.roleType == RoleType.Player)
        {
            deadPlayerHp += (int)obj.MaxHP;
        }
        base.CheckAttackerDie(obj);
    }

    public int GetRemainHp()
    {
        int damageTotal = 0;
        // Works on a new list copied from the attacker values.
        List<BaseFightObj> list = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.attackObjList.Values);
        for (int i = 0; i < list.Count; i++)
        {
            BaseFightObj temp = list[i];
            if (temp == null)
            {
                continue;
            }
            if (temp.roleType != RoleType.Player)
            {
                continue;
            }
            // Health lost by a living player, e.g. MaxHP 1000 and CurHP 600 adds 400.
            damageTotal += (int)(temp.MaxHP - temp.CurHP);
        }
        // E.g. remainHp 5000, living loss 400 and one dead player with MaxHP 1200 gives 3400;
        // nothing keeps the result from going below zero.
        return remainHp - damageTotal - deadPlayerHp;
    }

    protected override void VictoryHandle()
    {
        // Defenders are captured before the base victory handler runs.
        battleMobList = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.defendObjList.Values);
        base.VictoryHandle();
    }

    protected override void FailHandle()
    {
        battleMobList = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.defendObjList.Values);
        base.FailHandle();
    }


    protected override void SendWinMsg()
    {
        // First argument is 0 here and 1 in SendLostMsg; second is the pool spent, e.g. 5000 -
        // 3400 = 1600.
        Singleton<CombatMgr>.Instance.Send_SearchFight(0, remainHp - curRemainHp, battleMobList, checks);
    }

    protected override void SendLostMsg()
    {
        Singleton<CombatMgr>.Instance.Send_SearchFight(1, remainHp - curRemainHp, battleMobList, checks);
    }

    protected override void CheckDefenderDie(BaseFightObj obj)
    {
        // Replaces the base check: with 5 refresh entries of which 3 had dead mobs, creatAliveMob
        // is 2 and two kills end the fight; the ended flag stops a second victory.
        if (killMobNum == creatAliveMob && !ended)
        {
            Send.SendMsg(SendType.ShowKillEntity, new object[] { obj.sid });
            VictoryHandle();
        }
    }
}
