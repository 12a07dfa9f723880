using System.Collections.Generic;
using core;

/// <summary>
/// A friendly fight against a friend's team: nothing is committed, the result window shows who won.
/// </summary>
public class FriendArenaDungeon : ArenaDungeon
{
    public FriendArenaDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
        List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff)
        : base(_attackBattle, _attackLineup, _attackReservePos, _attackBuff, _defendBattle, _defendLineup, _defendReservePos, _defenseBuff)
    {
        dungeonType = DungeonType.DT_FRIEND;
    }

    protected override void EndDungeon()
    {
        Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
        BaseWindowWrapper<ArenaResultWindow>.instance.OpenFriendArenaResultWindow(PlayerWon);
    }
}
