using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A PvE level: the player's team (the fight team, then its reserves one by one) against the
/// level's monsters, spawned in waves (RefRefreshMob rows by Group) with at most limitMobNum alive.
/// Killing every monster wins, losing every card or running out of time loses; stars count the
/// cards still standing.
/// </summary>
public class NormalDungeon : BaseDungeon
{
    protected List<CardInfo> battleTeam = new List<CardInfo>();
    protected List<CardInfo> attackLineup = new List<CardInfo>();
    protected int totalAttackerNum;
    protected int bossId;
    protected int killMobNum;
    protected int totalMobNum;
    // At most this many monsters alive at once (0: no limit), and the pause before a new wave.
    protected int limitMobNum;
    protected float refreshWaveDelay;
    // The stars the fight reached: 0 for a loss.
    public int starValue;
    // The cheer buff's skill of the team fighting (CardTeamData.cheerBuffSkillId; 0: none).
    protected int cheerSkillId;

    private readonly List<RefRefreshMob> waitMobs = new List<RefRefreshMob>();
    // The camera's anchor at the birth point, which the camera turns to when the boss is killed.
    private GameObject cameraOffsetGo;

    public NormalDungeon()
    {
        dungeonType = DungeonType.Normal;
        battleType = BattleType.Normal;
    }

    /// <summary>
    /// The gold a monster drops, split over its coins: the drop factor times the team level, as in
    /// the gold trial.
    /// </summary>
    public int OneFactorGold
    {
        get
        {
            return (int)(PluginSingleton<GeneralDefine>.Instance.TrailDropGoldFactor * PluginSingleton<PlayerInforMgr>.Instance.playerInfo.teamLevel);
        }
    }

    public override IEnumerator Start()
    {
        OpenCombatWindow();
        yield return CoDelegator.Coroutine(base.Start());
        cameraOffsetGo = new GameObject("CameraOffset");
        cameraOffsetGo.transform.position = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(birthPos);
        RefLevel level = RefLevel.GetRefLevel(dungeonId);
        bossId = level != null ? level.BossID : 0;
        Singleton<CombatMgr>.Instance.currentLevelID = dungeonId;
        InitMsg();
        InitBattleTeam();
        InitLineUp();
        totalAttackerNum = battleTeam.Count + attackLineup.Count;
        waitMobs.Clear();
        waitMobs.AddRange(RefRefreshMob.GetRefreshMobList(dungeonId));
        waitMobs.Sort((a, b) => a.Group.CompareTo(b.Group));
        totalMobNum = waitMobs.Count;
        totalCreatNum = battleTeam.Count + totalMobNum;
        yield return CoDelegator.Coroutine(CreatPlayer());
        yield return CoDelegator.Coroutine(CreatMob());
        creatComplete = true;
        started = true;
        startLimitTime = true;
    }

    /// <summary>
    /// The fight screen: CombatWindow readies itself for this dungeon and opens as the loading
    /// screen closes.
    /// </summary>
    protected virtual void OpenCombatWindow()
    {
        BaseWindowWrapper<CombatWindow>.instance.InitCombatWindow();
    }

    public GameObject GetCameraOffsetGo()
    {
        return cameraOffsetGo;
    }

    protected virtual void InitMsg()
    {
        Send.RegisterMsg(SendType.ChangeInAttack, OnAttackStateChange);
        Req.RegisterMsg(ReqType.Move, OnMoveReq);
        Req.RegisterMsg(ReqType.Run, OnRunReq);
        Req.RegisterMsg(ReqType.Talk, OnTalkReq);
    }

    protected virtual void ClearMsg()
    {
        Send.UnregisterMsg(SendType.ChangeInAttack, OnAttackStateChange);
        Req.UnregisterMsg(ReqType.Move, OnMoveReq);
        Req.UnregisterMsg(ReqType.Run, OnRunReq);
        Req.UnregisterMsg(ReqType.Talk, OnTalkReq);
    }

    /// <summary>
    /// A touch held on the ground (PlayerInputListener): the leader walks there, sped up to cover
    /// the way in the run adjust time at most by the team's speed-up limit.
    /// </summary>
    private void OnMoveReq(object[] _objs)
    {
        if (playerFightObj != null)
        {
            // The move speed is in hundredths of a metre a second.
            MoveLeader((Vector3)_objs[0], new Command.FixedTimeMove((Vector3)_objs[0], playerFightObj.speed / 100f * PluginSingleton<GeneralDefine>.Instance.RunAdjustTime));
        }
    }

    /// <summary>
    /// A double tap on the ground: the leader runs there at the auto-battle speed-up.
    /// </summary>
    private void OnRunReq(object[] _objs)
    {
        MoveLeader((Vector3)_objs[0], new Command.DoubleClickMove((Vector3)_objs[0], PluginSingleton<GeneralDefine>.Instance.AutoBattleSpeedUp));
    }

    private void MoveLeader(Vector3 dest, Command.Detail.CommandBase move)
    {
        if (playerFightObj == null || playerFightObj.IsDeath())
        {
            return;
        }
        Debug.Log(string.Format("The leader {0} moves to ({1:F1}, {2:F1})", playerFightObj.cardId, dest.x, dest.z));
        playerFightObj.commandMng.Clear();
        playerFightObj.commandMng.Push(move);
    }

    /// <summary>
    /// A tap on an enemy: the leader's target (sid, refresh id).
    /// </summary>
    private void OnTalkReq(object[] _objs)
    {
        BaseFightObj target = Singleton<ObjectControlMgr>.Instance.GetObject((int)_objs[0]);
        if (playerFightObj != null && playerFightObj.ai is PlayerAI && target != null && target.fightGroupType != playerFightObj.fightGroupType)
        {
            ((PlayerAI)playerFightObj.ai).selectTarget = target;
        }
    }

    /// <summary>
    /// The fight team of the player's normal team.
    /// </summary>
    protected virtual void InitBattleTeam()
    {
        battleTeam = new List<CardInfo>(PluginSingleton<CardTeamMgr>.Instance.GetTeam(TeamType.Normal).recordBattle);
        battleTeam.RemoveAll(Predicate);
        cheerSkillId = PluginSingleton<CardTeamMgr>.Instance.GetTeam(TeamType.Normal).cheerBuffSkillId;
    }

    protected virtual void InitLineUp()
    {
        attackLineup = new List<CardInfo>(PluginSingleton<CardTeamMgr>.Instance.GetTeam(TeamType.Normal).recordReserve);
        attackLineup.RemoveAll(Predicate);
    }

    protected virtual IEnumerator CreatPlayer()
    {
        yield return CoDelegator.Coroutine(CreatBattleTeam(battleTeam, FightGroupType.Attack));
        ChangeLeader();
    }

    /// <summary>
    /// Puts the cards on the birth point, the first as leader, each in its stand slot.
    /// </summary>
    protected virtual IEnumerator CreatBattleTeam(List<CardInfo> players, FightGroupType _groupType)
    {
        List<CardInfo> sortList = new List<CardInfo>(players);
        sortList.Sort(BaseDungeon.SortByStandId);
        Vector3 centerPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByName(birthPos);
        Vector3 euler = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, birthPos);
        for (int teamIndex = 0; teamIndex < players.Count; teamIndex++)
        {
            CardInfo cardInfo = players[teamIndex];
            if (cardInfo == null)
            {
                continue;
            }
            if (teamIndex == 0)
            {
                Singleton<ObjectControlMgr>.Instance.SetTeamSkillId(_groupType, cardInfo.cardData.LeaderSkillID, cardInfo.leaderSkillLv);
            }
            int standId = sortList.IndexOf(cardInfo);
            PlayerFightObj fightObj = new PlayerFightObj();
            fightObj.Init(Singleton<SidCreatMgr>.Instance.GetSid(), _groupType, cardInfo, teamIndex, teamIndex == 0, standId,
                Singleton<ObjectControlMgr>.Instance.GetTeamSkillId(_groupType), Singleton<ObjectControlMgr>.Instance.GetTeamSkillLv(_groupType), null);
            fightObj.CreatPosName = birthPos;
            Vector3 creatPos = Singleton<ObjectControlMgr>.Instance.GetStandPos(centerPos, Quaternion.Euler(euler), standId, PluginSingleton<GeneralDefine>.Instance.StandRadius);
            Singleton<ObjectControlMgr>.Instance.AddObj(fightObj, _groupType);
            Send.SendMsg(SendType.CreatObj, fightObj.sid, fightObj.teamIndex, cardInfo, _groupType);
            Send.SendMsg(SendType.CreatModel, fightObj.sid, fightObj.cardId, fightObj.teamIndex, creatPos, _groupType, euler);
            PlayerExtraHandle(fightObj);
            AddCreatProgress();
            yield return null;
        }
    }

    /// <summary>
    /// A card's extra set-up once created: the team's cheer buff for the whole fight (subclasses add skills).
    /// </summary>
    protected virtual void PlayerExtraHandle(PlayerFightObj fightObj)
    {
        if (cheerSkillId != 0)
        {
            fightObj.skillInfoMng.CreatBrithBuff(cheerSkillId, 1, false);
        }
    }

    /// <summary>
    /// Spawns the first wave.
    /// </summary>
    protected virtual IEnumerator CreatMob()
    {
        SpawnWave();
        yield return null;
    }

    /// <summary>
    /// Spawns the next group of waiting monsters, up to limitMobNum alive.
    /// </summary>
    private void SpawnWave()
    {
        if (waitMobs.Count == 0)
        {
            return;
        }
        int group = waitMobs[0].Group;
        while (waitMobs.Count > 0 && waitMobs[0].Group == group
            && (limitMobNum <= 0 || Singleton<ObjectControlMgr>.Instance.defendObjList.Count < limitMobNum))
        {
            RefRefreshMob temp = waitMobs[0];
            waitMobs.RemoveAt(0);
            CreatOneMob(temp);
            AddCreatProgress();
        }
    }

    /// <summary>
    /// One monster of a spawn row: one of its monsters at one of its points.
    /// </summary>
    protected virtual void CreatOneMob(RefRefreshMob temp)
    {
        if (temp.MobID.Count == 0)
        {
            return;
        }
        int mobId = temp.MobID[Random.Range(0, temp.MobID.Count)];
        string point = temp.Pos.Count > 0 ? temp.Pos[Random.Range(0, temp.Pos.Count)] : birthPos;
        MobFightObj obj = mobId == bossId ? new BossFightObj() : new MobFightObj();
        obj.Init(Singleton<SidCreatMgr>.Instance.GetSid(), mobId);
        obj.group = temp.Group;
        obj.isBoss = mobId == bossId;
        obj.RefreshId = temp.ID;
        Vector3 pos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByID(dungeonId, point);
        Vector3 euler = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, point);
        Singleton<ObjectControlMgr>.Instance.AddObj(obj, FightGroupType.Defend);
        Send.SendMsg(SendType.CreatViewMob, new object[] { obj.sid, obj.cardId, pos, obj.isBoss, euler });
        ((MobAI)obj.ai).SetBirthPos(pos);
        MobExtraHandle(obj);
    }

    /// <summary>
    /// The level's monster skills go on each monster.
    /// </summary>
    protected virtual void MobExtraHandle(MobFightObj mobObj)
    {
        for (int i = 0; i < mobExtraSkillList.Count; i++)
        {
            mobObj.skillInfoMng.AddOneSkill(mobExtraSkillList[i]);
            mobObj.skillInfoMng.CreatBrithBuff(mobExtraSkillList[i], 1, false);
        }
    }

    public override void CheckDie(BaseFightObj obj)
    {
        base.CheckDie(obj);
        if (ended)
        {
            return;
        }
        if (obj.fightGroupType == FightGroupType.Attack)
        {
            CheckAttackerDie(obj);
            return;
        }
        killMobNum++;
        if (Singleton<ObjectControlMgr>.Instance.defendObjList.Count == 0 || limitMobNum > 0)
        {
            Launch.Coroutine(NextWave());
        }
        CheckDefenderDie(obj);
    }

    private IEnumerator NextWave()
    {
        yield return new WaitForSeconds(refreshWaveDelay);
        if (!ended)
        {
            SpawnWave();
        }
    }

    /// <summary>
    /// Every monster of every wave dead wins.
    /// </summary>
    protected virtual void CheckDefenderDie(BaseFightObj obj)
    {
        if (killMobNum >= totalMobNum && !ended)
        {
            VictoryHandle();
        }
    }

    /// <summary>
    /// A fallen card is replaced by the next reserve; the last one lost loses the fight.
    /// </summary>
    protected virtual void CheckAttackerDie(BaseFightObj obj)
    {
        deadCount++;
        totalAttackerNum--;
        if (totalAttackerNum <= 0)
        {
            FailHandle();
            return;
        }
        CreatLineup(obj);
        if (obj is PlayerFightObj && ((PlayerFightObj)obj).IsLeader)
        {
            ChangeLeader();
        }
    }

    protected virtual void CreatLineup(BaseFightObj dieObj)
    {
        if (attackLineup.Count == 0 || !(dieObj is PlayerFightObj))
        {
            return;
        }
        CardInfo info = attackLineup[0];
        attackLineup.RemoveAt(0);
        PlayerFightObj dead = (PlayerFightObj)dieObj;
        PlayerFightObj obj = new PlayerFightObj();
        obj.Init(Singleton<SidCreatMgr>.Instance.GetSid(), dieObj.fightGroupType, info, dead.teamIndex, false, dead.standIndex,
            Singleton<ObjectControlMgr>.Instance.GetTeamSkillId(dieObj.fightGroupType), Singleton<ObjectControlMgr>.Instance.GetTeamSkillLv(dieObj.fightGroupType), null);
        Vector3 euler = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, birthPos);
        Singleton<ObjectControlMgr>.Instance.AddObj(obj, dieObj.fightGroupType);
        Send.SendMsg(SendType.CreatObj, obj.sid, obj.teamIndex, info, dieObj.fightGroupType);
        Send.SendMsg(SendType.CreatModel, obj.sid, obj.cardId, obj.teamIndex, dieObj.position, dieObj.fightGroupType, euler);
        obj.AddEnergy(PluginSingleton<GeneralDefine>.Instance.LineUpInitialEnergy);
        PlayerExtraHandle(obj);
    }

    /// <summary>
    /// One star for the win, one more with no card lost, one more with at most one lost.
    /// </summary>
    protected virtual void CheckStar()
    {
        starValue = 1;
        if (deadCount <= 1)
        {
            starValue++;
        }
        if (deadCount == 0)
        {
            starValue++;
        }
    }

    protected override void VictoryHandle()
    {
        CheckStar();
        base.VictoryHandle();
        Launch.Coroutine(DelayHandle(EndWin, true));
    }

    protected override void FailHandle()
    {
        starValue = 0;
        base.FailHandle();
        Launch.Coroutine(DelayHandle(EndLost, false));
    }

    private void EndWin()
    {
        SendWinMsg();
        EndDungeon();
    }

    private void EndLost()
    {
        SendLostMsg();
        EndDungeon();
    }

    protected virtual void SendWinMsg()
    {
        Singleton<CombatMgr>.Instance.Send_CommitFight(true, starValue, checks);
    }

    protected virtual void SendLostMsg()
    {
        Singleton<CombatMgr>.Instance.Send_CommitFight(false, 0, checks);
    }

    protected override void EndDungeon()
    {
        base.EndDungeon();
        ClearMsg();
    }

    public override void OnEnd()
    {
        ClearMsg();
        base.OnEnd();
    }

    /// <summary>
    /// A fighter starting an attack enters the battle (the view reports attack-state changes).
    /// </summary>
    protected virtual void OnAttackStateChange(object[] _objs)
    {
        BaseFightObj obj = Singleton<ObjectControlMgr>.Instance.GetObject((int)_objs[0]);
        if (obj != null && (bool)_objs[1] && obj.ai != null)
        {
            obj.ai.inBattle = true;
        }
    }

    /// <summary>
    /// Shows or hides the arrow from the player's leader to the nearest monster.
    /// </summary>
    public void ShowArrow(bool show)
    {
        if (!show || playerFightObj == null)
        {
            ActorProjectorMgr.HidePointToBoss();
            return;
        }
        BaseFightObj target = SkillUtility.GetNearestObj(playerFightObj, Singleton<ObjectControlMgr>.Instance.defendObjList, float.MaxValue);
        BaseObject from = Singleton<ObjectViewMgr>.Instance.GetObject(playerFightObj.sid);
        BaseObject to = target != null ? Singleton<ObjectViewMgr>.Instance.GetObject(target.sid) : null;
        if (from != null && to != null)
        {
            ActorProjectorMgr.SetPointToBoss(from.gameObject, to.gameObject);
        }
    }

}
