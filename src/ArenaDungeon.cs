using System.Collections;
using System.Collections.Generic;
using core;
using UnityEngine;

/// <summary>
/// An arena fight, AI against AI: both teams fight until one side has no card standing and no
/// reserve left. That side loses; a time-out is a loss for the attacker. The winner is recorded in
/// ArenaCombatMgr (Winner) before EndDungeon commits the result.
/// </summary>
public class ArenaDungeon : BaseArenaDungeon
{
    // The camera's anchor in the middle of the arena, which the camera goes back to after a skill.
    public GameObject cameraOffsetGo;

    public ArenaDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
        List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff)
    {
        attackBattle = new List<CardInfo>(_attackBattle);
        attackLineup = new List<CardInfo>(_attackLineup);
        attackReservePos = _attackReservePos ?? new List<CheerCard.data>();
        attackBuff = _attackBuff;
        defendBattle = new List<CardInfo>(_defendBattle);
        defendLineup = new List<CardInfo>(_defendLineup);
        defendReservePos = _defendReservePos ?? new List<CheerCard.data>();
        defenseBuff = _defenseBuff;
        attackLineup.RemoveAll(Predicate);
        defendLineup.RemoveAll(Predicate);
        dungeonType = DungeonType.Arena;
        limitTime = PluginSingleton<GeneralDefine>.Instance.ArenaLimitTime;
    }

    public override IEnumerator Start()
    {
        OpenCombatWindow();
        cameraOffsetGo = new GameObject("CameraOffset");
        yield return CoDelegator.Coroutine(base.Start());
        creatComplete = true;
    }

    /// <summary>
    /// The fight screen: ArenaCombatWindow readies itself for this dungeon (both sides' names and
    /// power, the time limit) and opens as the loading screen closes; when its intro closes the
    /// fight begins (ReqClentFightPlot).
    /// </summary>
    protected virtual void OpenCombatWindow()
    {
        BaseWindowWrapper<ArenaCombatWindow>.instance.InitCombatWindow();
    }

    /// <summary>
    /// A fallen card is replaced by its side's next reserve; a side with no card and no reserve
    /// left loses.
    /// </summary>
    public override void CheckDie(BaseFightObj obj)
    {
        base.CheckDie(obj);
        if (ended)
        {
            return;
        }
        CreatLineup(obj);
        if (Singleton<ObjectControlMgr>.Instance.defendObjList.Count == 0)
        {
            Singleton<ArenaCombatMgr>.Instance.Winner = FightGroupType.Attack;
            VictoryHandle();
        }
        else if (Singleton<ObjectControlMgr>.Instance.attackObjList.Count == 0)
        {
            Singleton<ArenaCombatMgr>.Instance.Winner = FightGroupType.Defend;
            FailHandle();
        }
    }

    protected override void LimitTimeEndHandle()
    {
        Singleton<ArenaCombatMgr>.Instance.Winner = FightGroupType.Defend;
        base.LimitTimeEndHandle();
    }

    protected override void VictoryHandle()
    {
        base.VictoryHandle();
        Launch.Coroutine(DelayHandle(EndDungeon, true));
    }

    protected override void FailHandle()
    {
        base.FailHandle();
        Launch.Coroutine(DelayHandle(EndDungeon, false));
    }

    protected override void EndHandle()
    {
        base.EndHandle();
    }

    /// <summary>
    /// Whether the recorded winner is the player.
    /// </summary>
    protected bool PlayerWon
    {
        get { return Singleton<ArenaCombatMgr>.Instance.winnerCid == PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id; }
    }

    /// <summary>
    /// Commits the arena result: 0 when the player's side won, 1 when it lost.
    /// </summary>
    protected override void EndDungeon()
    {
        base.EndDungeon();
        Singleton<ArenaCombatMgr>.Instance.Send_SaveArenaFight(PlayerWon ? 0 : 1, checks);
    }
}
