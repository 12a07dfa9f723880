/*
 * Runs a RiskArena fight. Both sides' battle cards, reserves and guild buffs go to the base
 * constructor, and the result is reported by comparing ArenaCombatMgr.winnerCid with the local
 * player's id.
 */
using System.Collections.Generic;
using core;

public class BarrierArenaDungeon : ArenaDungeon {
	public BarrierArenaDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff, List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff)
		: base(_attackBattle, _attackLineup, _attackReservePos, _attackBuff, _defendBattle, _defendLineup, _defendReservePos, _defenseBuff) {
		// RiskArena is not a type that PlayerCreatHandle skips, so every unit here gets
		// ArenaExtraSkillId whenever that id is non-zero.
		dungeonType = DungeonType.RiskArena;
	}

	protected override void EndDungeon() {
		Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
		// A matching id sets Winner to Attack and commits 0. Otherwise Winner is Defend, the
		// friend result window opens with false, and 1 is committed.
		if (Singleton<ArenaCombatMgr>.Instance.winnerCid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id) {
			Singleton<ArenaCombatMgr>.Instance.Winner = FightGroupType.Attack;
			Singleton<ArenaCombatMgr>.Instance.Send_RichRiskCommitFight(0);
		} else {
			Singleton<ArenaCombatMgr>.Instance.Winner = FightGroupType.Defend;
			BaseWindowWrapper<ArenaResultWindow>.instance.OpenFriendArenaResultWindow(false);
			Singleton<ArenaCombatMgr>.Instance.Send_RichRiskCommitFight(1);
		}
	}
}
