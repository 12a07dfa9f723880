/*
 * An arena fight marked with the balance arena dungeon type. When it ends, it reports the result
 * through the balance arena commit.
 */
using System.Collections.Generic;
using core;
using core.ProtoEnum;

/// <summary>
/// A balance-arena fight: committed with the balance arena's commit.
/// </summary>
public class BalanceArenaDungeon : ArenaDungeon
{
    public BalanceArenaDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
        List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff)
        : base(_attackBattle, _attackLineup, _attackReservePos, _attackBuff, _defendBattle, _defendLineup, _defendReservePos, _defenseBuff)
    {
        dungeonType = DungeonType.BalanceArena;
    }

    protected override void EndDungeon()
    {
        // Stops listening for the fight-plot request, then commits. A win is sent as
        // ATTACKSUCCESS; any other outcome, a draw included, is sent as DEFENDSUCCESS, together
        // with the checks.
        Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
        Singleton<ArenaCombatMgr>.Instance.Send_Balance_CommitFight(PlayerWon ? FightResult.ATTACKSUCCESS : FightResult.DEFENDSUCCESS, checks);
    }
}
