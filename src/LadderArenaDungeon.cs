/*
 * Runs a ladder arena fight. When it ends, it stops listening for fight-start messages. It records
 * Attack as the winner and reports WIN only if the recorded winner is the local player on the
 * selected server; otherwise it records Defend and reports LOSE, in both cases with the checks
 * data.
 */
using UnityEngine;
using System.Collections.Generic;
using core;
using DataConfig;
using FightResult = core.ProtoEnum.FightResult;

//天梯竞技场关卡
public class LadderArenaDungeon : ArenaDungeon
{
    /// <summary>
    /// Stored from the constructor argument.
    /// </summary>
    public int battleIndex;
    
    public LadderArenaDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<core.CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
                List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<core.CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff, int _battleIndex)
                : base(_attackBattle, _attackLineup, _attackReservePos, _attackBuff, _defendBattle, _defendLineup, _defendReservePos, _defenseBuff)
    {
        dungeonType = DungeonType.LADDER_ARENA;
        battleIndex = _battleIndex;
    }
    
    protected override void EndDungeon()
    {
        Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
        // The winner must match both the player id and the selected server; anything else is a
        // loss.
        if (ArenaCombatMgr.Instance.winnerCid == PlayerInforMgr.Instance.playerInfo.id && ArenaCombatMgr.Instance.winnerServerId == LoginMgr.Instance.selectServer)
        {
            ArenaCombatMgr.Instance.Winner = FightGroupType.Attack;
            ArenaCombatMgr.Instance.SendLadderArenaResult(FightResult.WIN, checks);
        }
        else
        {
            ArenaCombatMgr.Instance.Winner = FightGroupType.Defend;
            ArenaCombatMgr.Instance.SendLadderArenaResult(FightResult.LOSE, checks);
        }
    }
}
