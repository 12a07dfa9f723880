using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A guild tower-defence defence of a mine: the player's three teams (the first fights, the others
/// come on one by one) hold the mine's gate against the level's monsters. The gate falling or every
/// card falling loses; killing every monster wins.
/// </summary>
public class DefenseTDDungeon : NormalDungeon
{
    private readonly int gateId;
    private readonly int mineId;
    private BaseFightObj gateObj;

    public DefenseTDDungeon(int _gateId, List<CardInfo> _team1, List<CardInfo> _team2, List<CardInfo> _team3, int _mineId)
    {
        dungeonType = DungeonType.DT_TOWER_DEFENSE;
        gateId = _gateId;
        mineId = _mineId;
        battleTeam = new List<CardInfo>(_team1);
        attackLineup = new List<CardInfo>(_team2);
        attackLineup.AddRange(_team3);
        battleTeam.RemoveAll(Predicate);
        attackLineup.RemoveAll(Predicate);
    }

    /// <summary>
    /// A defence is fought on TDCombatWindow, which DungeonCreatMgr opens.
    /// </summary>
    protected override void OpenCombatWindow()
    {
    }

    protected override void InitBattleTeam()
    {
    }

    protected override void InitLineUp()
    {
    }

    /// <summary>
    /// The gate stands at the birth point on the player's side; it does not act.
    /// </summary>
    protected override IEnumerator CreatPlayer()
    {
        yield return CoDelegator.Coroutine(base.CreatPlayer());
        gateObj = new MobFightObj();
        gateObj.Init(Singleton<SidCreatMgr>.Instance.GetSid(), gateId);
        gateObj.startAI = false;
        Singleton<ObjectControlMgr>.Instance.AddObj(gateObj, FightGroupType.Attack);
        totalAttackerNum++;
        Vector3 pos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(birthPos);
        Send.SendMsg(SendType.OnCreatGate, gateObj.sid, gateObj.cardId, pos, (int)FightGroupType.Attack, Vector3.zero);
    }

    protected override void CheckAttackerDie(BaseFightObj obj)
    {
        if (obj == gateObj)
        {
            FailHandle();
            return;
        }
        base.CheckAttackerDie(obj);
    }
}
