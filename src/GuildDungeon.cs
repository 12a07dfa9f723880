/*
 * Runs a guild dungeon fight that continues from earlier attempts through allMobList. Monsters
 * whose saved HP is 0 are not spawned, and the rest spawn with their saved HP. OnInjury adds up
 * the attacking side's damage to monsters. The defenders left at victory or defeat are then
 * committed to the server. In boss battles only the boss counts: its death wins the fight and only
 * damage dealt to it is added up.
 */
using System.Collections;
using System.Collections.Generic;
using c2g;
using CrystalNetClient;
using UnityEngine;

using core;

/// <summary>
/// 公会地下城副本（常驻副本、触发副本）
/// </summary>
public class GuildDungeon : NormalDungeon
{
    const string NoEntryCreatPos = "pos_444";

    //存储怪物信息
    private List<BaseFightObj> battleMobList;

    //当前战斗中玩家总伤害
    public float curDamage;

    //之前怪物信息
    private List<GuildLevelMobInfo> allMobList;

    /// <summary>
    /// _allMobList holds the saved monster states from earlier attempts; it is scanned on each
    /// spawn and is never changed here.
    /// </summary>
    public GuildDungeon(BattleType _battleType, List<GuildLevelMobInfo> _allMobList)
    {
        dungeonType = DungeonType.GuildDungeon;
        battleType = _battleType;
        allMobList = _allMobList;
        limitTime = PluginSingleton<GeneralDefine>.Instance.GuildDungeonLimitTime;
    }

    public override IEnumerator Start()
    {
        yield return CoDelegator.Coroutine(base.Start());
        if (battleType == BattleType.BossBattle)
        {
            //创建怪物出生点的标志物
            CreatNoEntry();
        }

        Send.SendMsg(SendType.CombatAttackBattleLineup, attackLineup);
        // The time limit only starts counting once BroadcastFightStart arrives and OnBeginFight
        // sets startLimitTime; EndDungeon removes this listener.
        Send.RegisterMsg(SendType.BroadcastFightStart, OnBeginFight);
    }

    protected override void EndDungeon()
    {
        base.EndDungeon();
        Send.UnregisterMsg(SendType.BroadcastFightStart, OnBeginFight);
    }

    /// <summary>
    /// Every handler registered here is removed in ClearMsg; the two lists must stay matched, or a
    /// handler would outlive the dungeon.
    /// </summary>
    protected override void InitMsg()
    {
        base.InitMsg();
        PluginSingleton<ProtolHandler>.Instance.RegisterHandler((int)BroadcastType.GuildBroadcast, (int)IDIP.s2c_guild_broadcast_line_1, OnDelMember, false);
        Send.RegisterMsg(SendType.CombatEvent, OnInjury);
    }

    protected override void ClearMsg()
    {
        base.ClearMsg();
        PluginSingleton<ProtolHandler>.Instance.UnregisterHandler((int)BroadcastType.GuildBroadcast, (int)IDIP.s2c_guild_broadcast_line_1, OnDelMember);
        Send.UnregisterMsg(SendType.CombatEvent, OnInjury);
    }

    protected override void InitBattleTeam()
    {
        battleTeam = new List<CardInfo>(PluginSingleton<CardTeamMgr>.Instance.GetTeam(TeamType.GuildTeam).recordBattle);
        battleTeam.RemoveAll(Predicate);
    }

    protected override void InitLineUp()
    {
        attackLineup = new List<CardInfo>(PluginSingleton<CardTeamMgr>.Instance.GetTeam(TeamType.GuildTeam).recordReserve);
        attackLineup.RemoveAll(Predicate);
    }

    protected override void CreatOneMob(RefRefreshMob temp)
    {
        //已经死亡则不创建
        for (int i = 0; i < allMobList.Count; i++)
        {
            GuildLevelMobInfo info = allMobList[i];
            if (info == null)
                continue;

            // A monster whose saved record matches by refresh id and shows exactly 0 HP is treated
            // as already killed and is not created.
            if (info.refreshData.ID == temp.ID && info.curHp == 0)
            {
                return;
            }
        }

        base.CreatOneMob(temp);
    }

    protected override void MobExtraHandle(MobFightObj mobObj)
    {
        base.MobExtraHandle(mobObj);
        for (int i = 0; i < allMobList.Count; i++)
        {
            GuildLevelMobInfo info = allMobList[i];
            if (info == null)
                continue;

            if (info.refreshData.ID == mobObj.RefreshId)
            {
                // The saved max and current HP replace the values the monster was spawned with.
                mobObj.BaseMaxHp = info.maxHp;
                mobObj.CurHP = info.curHp;
            }
        }

        if (mobObj.cardId != bossId)
        {
            Send.SendMsg(SendType.CombatCallBossMsg, true);
        }
    }

    protected override void CheckDefenderDie(BaseFightObj obj)
    {
        // In a boss battle only the boss's death wins. When another monster dies and one defender
        // remains, the boss message is sent with false.
        if (battleType == BattleType.BossBattle)
        {
            if (bossId == obj.cardId && !ended)
            {
                Send.SendMsg(SendType.CombatPersonDie, obj.sid);
                VictoryHandle();
            }
            else if (Singleton<ObjectControlMgr>.Instance.defendObjList.Count == 1)
            {
                Send.SendMsg(SendType.CombatCallBossMsg, false);
            }
        }
        else
        {
            // In other battles the fight is won only when no defenders remain; the ended check
            // stops a second victory.
            if (Singleton<ObjectControlMgr>.Instance.defendObjList.Count == 0 && !ended)
            {
                Send.SendMsg(SendType.CombatPersonDie, obj.sid);
                VictoryHandle();
            }
        }

    }

    protected override void CheckAttackerDie(BaseFightObj obj)
    {
        deadCount++;
        // Example: with 3 attackers, the third death brings totalAttackerNum to 0 and the fight
        // fails before any replacement is made.
        totalAttackerNum--;

        if (totalAttackerNum <= 0 && !ended)
        {
            FailHandle();
            return;
        }

        CreatLineup(obj);

        if (((PlayerFightObj)obj).IsLeader && !ended)
        {
            ChangeLeader();
        }
    }

    /// <summary>
    /// Unlike the endless-tower version, the replacement appears where the dead attacker stood. Its
    /// team skill description is also sent to the view.
    /// </summary>
    private void CreatLineup(BaseFightObj dieObj)
    {
        if (attackLineup.Count <= 0) return;
        CardInfo info = attackLineup[0];
        attackLineup.RemoveAt(0);

        int skillId = Singleton<ObjectControlMgr>.Instance.GetTeamSkillId(dieObj.fightGroupType);
        int skillLv = Singleton<ObjectControlMgr>.Instance.GetTeamSkillLv(dieObj.fightGroupType);

        PlayerFightObj obj = new PlayerFightObj();
        obj.Init(Singleton<SidCreatMgr>.Instance.GetSid(),
            dieObj.fightGroupType, info, ((PlayerFightObj)dieObj).teamIndex, false,
            ((PlayerFightObj)dieObj).standIndex, skillId, skillLv, null);
        ((PlayerAI)obj.ai).selectTarget = ((PlayerAI)dieObj.ai).selectTarget;

        Vector3 tempPos = dieObj.position;
        Vector3 tempEular = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, birthPos);

        Singleton<ObjectControlMgr>.Instance.AddObj(obj, dieObj.fightGroupType);

        Send.SendMsg(SendType.CombatAttackBattleLineup, attackLineup);
        Send.SendMsg(SendType.CreatObj, obj.sid, obj.teamIndex, info, dieObj.fightGroupType);
        Send.SendMsg(SendType.CreatModel, obj.sid, obj.cardId, obj.teamIndex, tempPos, dieObj.fightGroupType, tempEular);
        Send.SendMsg(SendType.OnShowTeamSkillDesc, obj.sid, obj.TeamSkillDesc());
        Send.SendMsg(SendType.ChangeCurHpValue, obj.sid, (int)obj.CurHP, (int)obj.MaxHP);

        obj.AddEnergy(PluginSingleton<GeneralDefine>.Instance.LineUpInitialEnergy);
    }

    private void OnInjury(object[] _objs)
    {
        // Index 1 of the CombatEvent arguments carries the AttackResultInfo.
        AttackResultInfo info = (AttackResultInfo)_objs[1];
        BaseFightObj attackFightObj = Singleton<ObjectControlMgr>.Instance.GetObject(info.attackerSid);
        BaseFightObj defenceFightObj = Singleton<ObjectControlMgr>.Instance.GetObject(info.beAttackSid);

        if (attackFightObj == null || defenceFightObj == null)
            return;
        // Only hits by the attacking side on monsters count; in a boss battle only hits on the
        // boss count.
        if (attackFightObj.fightGroupType != FightGroupType.Attack)
            return;
        if (defenceFightObj.roleType != RoleType.Mob)
            return;

        if (battleType == BattleType.BossBattle)
        {
            if (defenceFightObj.cardId == bossId)
            {
                curDamage += info.resultValue;
            }
        }
        else
        {
            curDamage += info.resultValue;
        }

        // The running total is sent as an int, so fractions of damage are dropped from the
        // display.
        Send.SendMsg(SendType.OnChangeDamage, (int)curDamage);
    }

    protected override void VictoryHandle()
    {
        //添加怪物信息
        battleMobList = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.defendObjList.Values);

        base.VictoryHandle();
    }

    protected override void FailHandle()
    {
        //添加怪物信息
        battleMobList = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.defendObjList.Values);

        base.FailHandle();
    }

    protected override void SendWinMsg()
    {
        // Win and loss commit the same data; the server gets the remaining monsters and checks
        // either way.
        Singleton<CombatMgr>.Instance.Send_CommitGuildDungeonFight(battleMobList, checks);
    }

    protected override void SendLostMsg()
    {
        Singleton<CombatMgr>.Instance.Send_CommitGuildDungeonFight(battleMobList, checks);
    }

    /// <summary>
    /// 创建临时标识
    /// </summary>
    private void CreatNoEntry()
    {
        Vector3 temptPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(NoEntryCreatPos);
        Vector3 tempteEular = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, NoEntryCreatPos);

        NoEntryObj obj = NoEntryObj.Create<NoEntryObj>();
        obj.gameObject.transform.position = temptPos;
        obj.gameObject.transform.eulerAngles = tempteEular;

        // A carving NavMeshObstacle cuts a 3-unit hole in the navigation mesh, so agents path
        // around the marker.
        NavMeshObstacle navObj = obj.gameObject.AddComponent<NavMeshObstacle>();
        navObj.carving = true;
        navObj.radius = 3;

        Singleton<GFXPlay>.Instance.Play(obj.gameObject, "E_NoEntry", string.Empty, -1f, 0f, 1f);
    }

    private void OnBeginFight(object[] _objs)
    {
        startLimitTime = true;
    }

    /// <summary>
    /// 被踢出帮派
    /// </summary>
    private void OnDelMember(NetworkPacket _msg)
    {
        PlayerInfo info = PluginSingleton<PlayerInforMgr>.Instance.playerInfo;
        S_DelMember.data data = _msg.GetPacketData<S_DelMember.data>();

        // Only the removal of the local player leaves the dungeon, through a Restrict message
        // whose action opens the main window.
        if (data.cid == info.id)
        {
            Send.SendMsg(SendType.Restrict, new System.Action(DefaultOpen.OpenMainWindow));
        }
    }
    public override void Process()
    {
        base.Process();
        if (!started)
        {
            // The timer is advanced here only while started is false.
            UpdateBattleTime();
        }
    }
}
