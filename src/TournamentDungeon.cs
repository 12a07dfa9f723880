/*
 * Tournament version of the arena fight: the constructor passes every lineup and buff to
 * ArenaDungeon and only changes the dungeon type. At the end it ignores the fight and picks the
 * winner from ArenaCombatMgr's winnerCid and winnerServerId, then commits the result with the
 * checks.
 */
using System.Collections.Generic;
using core.ProtoEnum;

public class TournamentDungeon : ArenaDungeon
{
    public TournamentDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup,
        List<core.CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
        List<CardInfo> _defendBattle, List<CardInfo> _defendLineup,
        List<core.CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff)
        : base(_attackBattle, _attackLineup, _attackReservePos, _attackBuff,
        _defendBattle, _defendLineup, _defendReservePos, _defenseBuff)
    {
        dungeonType = DungeonType.Tournaments;
    }

    protected override void EndDungeon()
    {
        Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
        // Both the player id and the server must match, so the same id on another server counts as
        // a defender win. A win maps to Attack and Left, a loss to Defend and Right.
        if (Singleton<ArenaCombatMgr>.Instance.winnerCid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id && Singleton<ArenaCombatMgr>.Instance.winnerServerId == Singleton<LoginMgr>.Instance.selectServer)
        {
            Singleton<ArenaCombatMgr>.Instance.Winner = FightGroupType.Attack;
            Singleton<ArenaCombatMgr>.Instance.Send_C1508_JinBiaoSaiCommitFight(FightResult.Left, checks);
        }
        else
        {
            Singleton<ArenaCombatMgr>.Instance.Winner = FightGroupType.Defend;
            Singleton<ArenaCombatMgr>.Instance.Send_C1508_JinBiaoSaiCommitFight(FightResult.Right, checks);
        }
    }
}
