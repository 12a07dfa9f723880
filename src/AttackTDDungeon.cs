using System.Collections;
using System.Collections.Generic;
using core;
using core.ProtoEnum;

/// <summary>
/// A guild tower-defence attack on a mine: the player's guild team against the mine's defenders,
/// whose HP carries over from earlier attacks (a card at 0 HP was left out). The commit reports the
/// defenders' HP.
/// </summary>
public class AttackTDDungeon : ArenaDungeon
{
    private readonly Dictionary<long, TDDfenceHp> hpInfo;

    public AttackTDDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, RefGuildBuildingLevel _attackBuff,
        List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<CardInfo> _defendOrder, RefGuildBuildingLevel _defenseBuff,
        Dictionary<long, TDDfenceHp> _hpInfo)
        : base(_attackBattle, _attackLineup, null, _attackBuff, _defendBattle, Join(_defendLineup, _defendOrder), null, _defenseBuff)
    {
        hpInfo = _hpInfo;
        dungeonType = DungeonType.ActivityBossDungeon;
    }

    /// <summary>
    /// A tower-defence attack is fought on CombatWindow.
    /// </summary>
    protected override void OpenCombatWindow()
    {
        BaseWindowWrapper<CombatWindow>.instance.InitCombatWindow();
    }

    private static List<CardInfo> Join(List<CardInfo> a, List<CardInfo> b)
    {
        List<CardInfo> list = new List<CardInfo>(a);
        list.AddRange(b);
        return list;
    }

    /// <summary>
    /// A defender, starting or coming on from the reserves, has its saved HP.
    /// </summary>
    protected override void PlayerCreatHandle(PlayerFightObj fightObj)
    {
        base.PlayerCreatHandle(fightObj);
        TDDfenceHp hp;
        if (fightObj.fightGroupType == FightGroupType.Defend && hpInfo.TryGetValue(fightObj.cardInfo.sId, out hp) && hp.curHp > 0)
        {
            fightObj.CurHP = hp.curHp;
        }
    }

    /// <summary>
    /// The camera tours the mine (life bars hidden), then the fight begins.
    /// </summary>
    public void StartTourCamera()
    {
        LifeBarMgr.ToggleLifeBar(false);
        OrbitFollowCameraCtrl.inst.TourCamera("roam");
        Launch.Coroutine(BeginAfterTour());
    }

    private IEnumerator BeginAfterTour()
    {
        while (OrbitFollowCameraCtrl.inst.IsInTour())
        {
            yield return null;
        }
        LifeBarMgr.ToggleLifeBar(true);
        OnBeginFight(null);
    }

    private readonly List<core.TDMineInfo.tdCardInfo> cardHp = new List<core.TDMineInfo.tdCardInfo>();

    /// <summary>
    /// The defenders' HP is read before the base end clears the fighters.
    /// </summary>
    protected override void EndHandle()
    {
        cardHp.Clear();
        foreach (KeyValuePair<long, TDDfenceHp> pair in hpInfo)
        {
            core.TDMineInfo.tdCardInfo info = new core.TDMineInfo.tdCardInfo();
            info.sid = pair.Key;
            BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetDefObjectByCardSid(pair.Key);
            info.curHp = obj != null ? (int)obj.CurHP : 0;
            info.maxHp = obj != null ? (int)obj.MaxHP : 0;
            info.curEnergy = obj != null ? (int)obj.CurEnergy : 0;
            cardHp.Add(info);
        }
        base.EndHandle();
    }

    protected override void EndDungeon()
    {
        Send.UnregisterMsg(SendType.ReqClentFightPlot, OnBeginFight);
        Singleton<ArenaCombatMgr>.Instance.Send_CommitTDPlunderFightResult(PlayerWon ? FightResult.ATTACKSUCCESS : FightResult.DEFENDSUCCESS, checks, cardHp);
    }
}
