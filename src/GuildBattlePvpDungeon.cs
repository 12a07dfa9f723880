/*
 * Runs a guild war PVP duel in which each card starts with the HP and energy saved from earlier
 * fights. The constructor records the card ids of both sides. BattleCreatHandle restores each
 * card's saved state when it spawns, and EndHandle writes the final states back: the attack side
 * into GuildWarMgr.teamHpList, the defense side into a list that is sent with the result. The
 * hasSend flag makes EndDungeon commit the result once, whether it is reached through the victory
 * walk to the portal or through the two-second ProtectTime fallback.
 */
using System.Collections;
using System.Collections.Generic;
using core;
using UnityEngine;
using core.ProtoEnum;

/// <summary>
/// 公会战PVP副本
/// </summary>
public class GuildBattlePvpDungeon : ArenaDungeon
{
    const string PortalCreatPos = "pos_888";

    private PortalObj portal;
    public bool hasSend;
    /// <summary>
    /// Saved enemy states keyed by card sid, read when a defender spawns; enemyHplist below is the
    /// outgoing list filled at the end.
    /// </summary>
    private Dictionary<long, TDMineInfo.tdCardInfo> enemyHpList = new Dictionary<long, TDMineInfo.tdCardInfo>();

    private List<long> attackTeamList = new List<long>();
    private List<long> defenseTeamList = new List<long>();
    private List<TDMineInfo.tdCardInfo> enemyHplist = new List<TDMineInfo.tdCardInfo>();
    public GuildBattlePvpDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
        List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff, Dictionary<long, TDMineInfo.tdCardInfo> _enemyHpList)
        : base(_attackBattle, _attackLineup, _attackReservePos, _attackBuff,
            _defendBattle, _defendLineup, _defendReservePos, _defenseBuff)
    {
        dungeonType = DungeonType.GuildWarPvpDungeon;
        enemyHpList = _enemyHpList;
        limitTime = PluginSingleton<GeneralDefine>.Instance.GuildWarPVPFightTime;

        // Fielded cards come first and reserves after them, so the recorded lists keep that order.
        for (int i = 0; i < _attackBattle.Count; i++)
        {
            attackTeamList.Add(_attackBattle[i].sId);
        }

        for (int i = 0; i < _attackLineup.Count; i++)
        {
            attackTeamList.Add(_attackLineup[i].sId);
        }

        for (int i = 0; i < _defendBattle.Count; i++)
        {
            defenseTeamList.Add(_defendBattle[i].sId);
        }

        for (int i = 0; i < _defendLineup.Count; i++)
        {
            defenseTeamList.Add(_defendLineup[i].sId);
        }
    }

    public override IEnumerator Start()
    {
        yield return CoDelegator.Coroutine(base.Start());
        // hasSend is reset after the portal is created, so every new run can commit once.
        CreatPortal();
        hasSend = false;
    }

    private void CreatPortal()
    {
        // No portal is made for an endless boss fight, so VictoryHandle skips the portal effect
        // and the walk to it.
        if (Singleton<CombatMgr>.Instance.isEndlessBoss)
        {
            return;
        }

        Vector3 temptPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(PortalCreatPos);
        Vector3 tempteEular = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, PortalCreatPos);

        portal = PortalObj.Create<PortalObj>();
        portal.gameObject.transform.position = temptPos;
        portal.gameObject.transform.eulerAngles = tempteEular;
    }

    protected override void EndHandle()
    {
        // Both records are taken before base.EndHandle, while the fight objects still hold their
        // final HP and energy.
        RecordSelfTeamHp();
        RecordEnemyTeamHp();
        base.EndHandle();
    }

    protected override void EndDungeon()
    {
        Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);

        // Both the victory callback and ProtectTime call this method; the flag lets only the first
        // one commit.
        if (hasSend)
        {
            return;
        }

        hasSend = true;
        // The player counts as the winner only if both the winner's id and server match the local
        // player and the selected server.
        if (Singleton<ArenaCombatMgr>.Instance.winnerCid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id
            && Singleton<ArenaCombatMgr>.Instance.winnerServerId == Singleton<LoginMgr>.Instance.selectServer)
        {
            Singleton<ArenaCombatMgr>.Instance.Send_CommitGuildWarFight(FightResult.WIN, checks, enemyHplist);
        }
        else
        {
            Singleton<ArenaCombatMgr>.Instance.Send_CommitGuildWarFight(FightResult.LOSE, checks, enemyHplist);
        }
    }

    /// <summary>
    /// 胜利方保存血量信息
    /// </summary>
    public void RecordEnemyTeamHp()
    {
        // Cleared first, so repeated calls do not add the same sid twice.
        enemyHplist.Clear();
        for (int i = 0; i < defenseTeamList.Count; i++)
        {
            long sid = defenseTeamList[i];
            BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetDefObjectByCardSid(sid);
            TDMineInfo.tdCardInfo info = new TDMineInfo.tdCardInfo();
            info.sid = sid;
            info.curHp = 0;
            info.maxHp = 0;
            info.curEnergy = 0;
            // A defender with no live object is sent as 0 if it was fielded and died, or as -1 if
            // it was a reserve that never entered.
            if (obj == null)
            {
                for (int j = 0; j < defendLineup.Count; j++)
                {
                    CardInfo temp = defendLineup[j];
                    if (temp.sId == sid)
                    {
                        //符合条件为替补却未上场
                        info.curHp = -1;
                        info.maxHp = -1;
                        info.curEnergy = 0;
                        break;
                    }
                }
            }
            else
            {
                info.curHp = (int)obj.CurHP;
                info.maxHp = (int)obj.MaxHP;
                info.curEnergy = (int)obj.CurEnergy;
            }
            enemyHplist.Add(info);
        }
    }

    /// <summary>
    /// 战败方保存血量信息
    /// </summary>
    private void RecordSelfTeamHp()
    {
        for (int i = 0; i < attackTeamList.Count; i++)
        {
            long sid = attackTeamList[i];
            TDMineInfo.tdCardInfo info = null;
            // The existing entry is updated in place; a sid with no entry is logged and left out.
            PluginSingleton<GuildWarMgr>.Instance.teamHpList.TryGetValue(sid, out info);
            if (info == null)
            {
                Debug.LogError("找不到指定卡牌：" + sid);
                continue;
            }

            BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetAtkObjectByCardSid(sid);
            if (obj == null)
            {
                info.curHp = 0;//未上场
                info.maxHp = 0;  //未上场                                      
                info.curEnergy = 0;//未上场
                for (int j = 0; j < attackLineup.Count; j++)
                {
                    CardInfo temp = attackLineup[j];
                    if (temp.sId == sid)
                    {
                        //符合条件为替补却未上场
                        info.curHp = -1;
                        info.maxHp = -1;
                        info.curEnergy = 0;
                        break;
                    }
                }
            }
            else
            {
                info.curHp = (int)obj.CurHP;
                info.maxHp = (int)obj.MaxHP;
                info.curEnergy = (int)obj.CurEnergy;
            }
        }

    }

    /// <summary>
    /// 决斗赛特有的血量，怒气同步信息
    /// </summary>
    protected override void BattleCreatHandle(PlayerFightObj fightObj)
    {
        TDMineInfo.tdCardInfo info = null;
        if (fightObj.fightGroupType == FightGroupType.Attack)
        {
            PluginSingleton<GuildWarMgr>.Instance.teamHpList.TryGetValue(fightObj.cardInfo.sId, out info);
        }
        else
        {
            enemyHpList.TryGetValue(fightObj.cardInfo.sId, out info);
        }

        if (info == null)
        {
            Debug.LogError("取不到血量信息：" + fightObj.cardInfo.sId + "/cardid:" + fightObj.cardInfo.cardData.ID);
        }

        //出场时的血量为0 则治疗到满血状态
        if (info == null || info.curHp <= 0)
        {
            fightObj.AddEnergy(PluginSingleton<GeneralDefine>.Instance.EnergyArenaExtra);
        }
        else
        {
            fightObj.CurHP = info.curHp;
            fightObj.CurEnergy = info.curEnergy;
            // Only energy is announced here; the restored HP is not sent in this method.
            Send.SendMsg(SendType.EnergyChange, fightObj.sid, fightObj.CurEnergy, fightObj.MaxEnergy);
        }
    }

    protected override void VictoryHandle()
    {
        Singleton<ArenaCombatMgr>.Instance.Winner = FightGroupType.Attack;
        DelSummon();

        if (portal != null)
        {
            Singleton<GFXPlay>.Instance.Play(portal.gameObject, "Portal", string.Empty, -1f, 0f, 1f);
        }

        // Snapshot of the attackers, taken before they are sent walking to the portal.
        extraObjList = new Dictionary<int, BaseFightObj>(Singleton<ObjectControlMgr>.Instance.attackObjList);

        bool first = true;
        foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values)
        {
            obj.buffMgr.ClearAllBuff();
            obj.commandMng.Clear();
            obj.skillInfoMng.castSkillId = 0;
            // Each attacker stops for 0.5 s, then speeds toward the portal. Only the first one in
            // enumeration order gets the callback that ends the dungeon, and the camera follows
            // that one.
            obj.commandMng.Push(new Command.Stop(0.5f));
            Send.SendMsg(SendType.CommandAction, obj.sid, 700); //通知动作库播对应的动作

            if (portal != null)
            {
                obj.commandMng.Push(new Command.SpeedUpMove(portal.gameObject.transform.position, PluginSingleton<GeneralDefine>.Instance.AutoBattleSpeedUp, 0, 0, true, false));
            }
            if (first)
            {
                obj.commandMng.Push(new Command.CallBack(delegate
                {
                    EndDungeon();
                    SoundManager.instance.StopMusic();
                }));

                OrbitFollowCameraCtrl.inst.traceTarget = Singleton<ObjectViewMgr>.Instance.GetObject(obj.sid).gameObject.transform;
                first = false;
            }
        }

        Launch.Coroutine(ExtraHandle());
        Launch.Coroutine(ProtectTime());


        // Defenders are forced dead from a snapshot before EndHandle records their final states.
        List<BaseFightObj> players = new List<BaseFightObj>(Singleton<ObjectControlMgr>.Instance.defendObjList.Values);
        foreach (BaseFightObj fightObj in players)
        {
            fightObj.FocusDeadHandle();
        }

        EndHandle();

        OrbitFollowCameraCtrl.inst.start = true;
    }
    /// <summary>
    /// Fallback that ends the dungeon after 2 seconds if the first attacker's callback has not
    /// already done so.
    /// </summary>
    IEnumerator ProtectTime()
    {
        yield return new WaitForSeconds(2);
        if (hasSend)
        {
            yield break;
        }
        EndDungeon();
        SoundManager.instance.StopMusic();
    }
}
