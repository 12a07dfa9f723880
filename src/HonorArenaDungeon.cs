/*
 * Runs an honor arena fight with its own time limit. A time-out marks the fight as a draw before
 * the base time-out handling runs. At the end, it records the winning side and reports code 0 when
 * the local player won, 2 for a draw in the final stage, and 1 otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using core;
using DataConfig;

//荣耀竞技场关卡
public class HonorArenaDungeon : ArenaDungeon
{
    /// <summary>
    /// Set only by LimitTimeEndHandle, so only a time-out counts as a draw.
    /// </summary>
    private bool isDraw = false;  //是否平局
    
    public HonorArenaDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<core.CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
                List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<core.CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff)
                : base(_attackBattle, _attackLineup, _attackReservePos, _attackBuff, _defendBattle, _defendLineup, _defendReservePos, _defenseBuff)
    {
        dungeonType = DungeonType.HONOR_ARENA;
        limitTime = GeneralDefine.Instance.GloryArena_MaxFightTime;
        isDraw = false;
    }
    
    protected override void EndDungeon()
    {
        Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
        if (ArenaCombatMgr.Instance.winnerCid == PlayerInforMgr.Instance.playerInfo.id && ArenaCombatMgr.Instance.winnerServerId == LoginMgr.Instance.selectServer)
        {
            ArenaCombatMgr.Instance.Winner = FightGroupType.Attack;
            ArenaCombatMgr.Instance.SendHonorArenaResult(0, checks);
        }
        else
        {
            ArenaCombatMgr.Instance.Winner = FightGroupType.Defend;

            // A draw outside the final stage is reported with code 1, the same as a loss.
            if (isDraw && HonorArenaMgr.Instance.isFinalState)
            {
                ArenaCombatMgr.Instance.SendHonorArenaResult(2, checks);
            }
            else
            {
                ArenaCombatMgr.Instance.SendHonorArenaResult(1, checks);
            }
        }
    }

    protected override void LimitTimeEndHandle()
    {
        // Set before the base call, so EndDungeon sees the draw whenever it runs afterwards.
        isDraw = true;
        base.LimitTimeEndHandle();
    }
}
