/*
 * Runs a scripted tutorial battle. The constructor picks the leader's card from selectTeachId by
 * an offset from the given id and fills three fixed helper cards. Only the leader is created with
 * the battle team; the helpers appear when an OtherMove command arrives. Start subscribes to
 * TeachMgr's TeachCommandStart and TeachCommandEnd messages and sends a statistics record, and
 * OnEnd undoes both. Each command start pauses all actors and applies the step, and each command
 * end resumes them and, for ShowHand, performs the click the step asked for. Process waits for the
 * camera tour begun by StartTourCamera to finish, then starts tutorial group 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeachDungeon : NormalDungeon
{
    /// <summary>
    /// Leader card choices, indexed by the constructor's offset.
    /// </summary>
    private int[] selectTeachId = { 5001, 5002, 5003, 5004 };
    /// <summary>
    /// Helper actors assigned in CreatOther; they stay null until an OtherMove command has run.
    /// </summary>
    private PlayerFightObj fightObjOne;
    private PlayerFightObj fightObjTwo;
    private PlayerFightObj fightObjThree;

    /// <summary>
    /// Set by StartTourCamera and cleared in Process once the tour has ended, so the tutorial is
    /// started only once.
    /// </summary>
    bool inTour = false;
    /// <summary>
    /// Spawn point key used for the helpers in CreatOther.
    /// </summary>
    public string otherBirthPos = "pos_000";
    /// <summary>
    /// The defender whose cardId is 5025, found in CreatMob; used by ReleaseSkill, the Two and
    /// Three clicks, and TeachMgr.OnCastStart.
    /// </summary>
    public BaseFightObj bossFightObj;

    private CardInfo selectCard = new CardInfo();
    private CardInfo teachCardOne = new CardInfo();
    private CardInfo teachCardTwo = new CardInfo();
    private CardInfo teachCardThree = new CardInfo();

    public TeachDungeon(int _selectId)
    {
        dungeonType = DungeonType.Teach;

        // E.g. 1029 gives index 0 and card 5001, and 1032 gives 5004; any id outside 1029 to 1032
        // throws IndexOutOfRangeException.
        int index = _selectId - 1029;
        Singleton<TeachMgr>.Instance.selectCard = selectTeachId[index];

        // The id array and the CardInfo array are walked in step, so selectCard gets the chosen id
        // and the three helpers get 5011, 5012 and 5013.
        int[] cardIdList = new int[] { selectTeachId[index], 5011, 5012, 5013 };
        CardInfo[] cardInfoList = new CardInfo[] { selectCard, teachCardOne, teachCardTwo, teachCardThree };
        for (int i = 0; i < cardIdList.Length; i++)
        {
            CardInfo cardInfo = cardInfoList[i];
            int cardId = cardIdList[i];
            cardInfo.SetRefData(cardId, 11);
        }

        // Read after the loop, once selectCard has had SetRefData applied.
        Singleton<TeachMgr>.Instance.selectName = selectCard.cardData.GetName();

        extraNum = 1;
    }

    public override IEnumerator Start()
    {
        yield return CoDelegator.Coroutine(base.Start());
        Send.RegisterMsg(SendType.TeachCommandStart, OnTeachCommandStart);
        Send.RegisterMsg(SendType.TeachCommandEnd, OnTeachCommandEnd);
        // Builds a semicolon-joined record of a leading "6" and the account, server and player
        // fields, and hands it to statisticalInterface; OnEnd sends the same record with "7".
        string mysteriousCode = "6" + ";" + Singleton<Account_ThirdPlatform>.Instance.UserID + ";" + Singleton<LoginMgr>.Instance.selectServer + ";" + Singleton<LoginMgr>.Instance.serverName + ";" + PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id + ";" + PluginSingleton<PlayerInforMgr>.Instance.creatName;
        PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface(mysteriousCode);
    }

    public override void Process()
    {
        base.Process();
        // Runs once when a tour has been started and the camera has left it: turns camera
        // following on, loads group 1, runs its first command and shows life bars.
        if (inTour && !OrbitFollowCameraCtrl.inst.IsInTour())
        {
            inTour = false;
            OrbitFollowCameraCtrl.inst.start = true;
            Singleton<TeachMgr>.Instance.Init(1);
            Singleton<TeachMgr>.Instance.ExecuteCommand();
            LifeBarMgr.ToggleLifeBar(true);
        }
    }

    public void StartTourCamera()
    {
        inTour = true;
        OrbitFollowCameraCtrl.inst.TourCamera("roam");
    }

    public override void OnEnd()
    {
        base.OnEnd();
        // Mirrors the registrations made in Start.
        Send.UnregisterMsg(SendType.TeachCommandStart, OnTeachCommandStart);
        Send.UnregisterMsg(SendType.TeachCommandEnd, OnTeachCommandEnd);
        string mysteriousCode = "7" + ";" + Singleton<Account_ThirdPlatform>.Instance.UserID + ";" + Singleton<LoginMgr>.Instance.selectServer + ";" + Singleton<LoginMgr>.Instance.serverName + ";" + PluginSingleton<PlayerInforMgr>.Instance.playerInfo.id + ";" + PluginSingleton<PlayerInforMgr>.Instance.creatName;
        PluginSingleton<ThirdPlatformMgr>.Instance.statisticalInterface(mysteriousCode);
    }

    private void OnTeachCommandStart(object[] _objs)
    {
        // The message payload carries the command as its first element.
        RefTeach curCommand = (RefTeach)_objs[0];
        // Every command pauses the actors; OnTeachCommandEnd resumes them.
        PauseActor();
        switch (curCommand.TeachCommand)
        {
            case TeachCommand.ShowHand:
                TeachWindow.instance.StartTeach(curCommand);
                // ShowHand also gives the helper named by the step's parameter full energy and
                // castable skills so the click can fire.
                PointToClickHandle(curCommand);
                break;
            case TeachCommand.Clear:
                PauseActor();
                // Strips buffs from every attacker and reports each one as dead.
                foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values)
                {
                    obj.buffMgr.ClearAllBuff();
                    Send.SendMsg(SendType.DeadEntity, new object[] { obj.sid });
                }
                break;
            case TeachCommand.ShowTip:
                TeachWindow.instance.StartTeach(curCommand);
                break;
            case TeachCommand.NotifyRequireRoleList:
                PluginSingleton<PlayerInforMgr>.Instance.Send_RequireRoleList();
                break;
            case TeachCommand.ReleaseSkill:
                // The boss's queue is cleared, it gains 100 energy, every skill is made castable
                // and it casts its active skill; TeachMgr ends a SkillStart step when this boss's
                // cast begins.
                bossFightObj.commandMng.Clear();
                bossFightObj.AddEnergy(100);
                foreach (SkillActualInfo info in bossFightObj.skillInfoMng.skillActualInfoList.Values)
                {
                    info.CanCast = true;
                }
                Singleton<ObjectControlMgr>.Instance.CastChooseTarget(bossFightObj, bossFightObj.activeSkillId);
                break;
            case TeachCommand.CameraMove:
                OrbitFollowCameraCtrl.inst.checkIsArrive = true;
                // Parameter 0 tracks the focused actor; any other value tracks the boss's model.
                int trackType = int.Parse(curCommand.GetCommandParam());
                Transform target = null;
                if (trackType == 0)
                {
                    target = Singleton<FocusActor>.Instance.Target.gameObject.transform;
                }
                else
                {
                    target = Singleton<ObjectViewMgr>.Instance.GetObject(bossFightObj.sid).gameObject.transform;
                }
                OrbitFollowCameraCtrl.inst.traceTarget = target;
                break;
            case TeachCommand.OtherMove:
                // Spawns the helpers, then sends every attacker, the leader included, to its stand
                // slot around the leader's centre at the speed given by the parameter; every
                // attacker must be a PlayerFightObj for the casts to hold. TeachMgr ends a MoveEnd
                // step when a player other than the leader stops.
                CreatOther();
                Quaternion quaternion = playerFightObj.rotation;
                Vector3 standCenterPos = Singleton<ObjectControlMgr>.Instance.GetStandCenterPos(playerFightObj.position, quaternion, ((PlayerFightObj)playerFightObj).standIndex);
                foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values)
                {
                    Vector3 targetPos = Singleton<ObjectControlMgr>.Instance.GetStandPos(standCenterPos, quaternion, ((PlayerFightObj)obj).standIndex, PluginSingleton<GeneralDefine>.Instance.StandRadius);
                    float moveSpeed = float.Parse(curCommand.GetCommandParam());
                    obj.commandMng.Push(new Command.SpeedUpMove(targetPos, moveSpeed));
                }
                break;
            case TeachCommand.StopAtk:
                // Turns attacking off for every object; ResumeAtk turns it back on.
                foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.allObjList.Values)
                {
                    obj.ai.canAtk = false;
                }
                break;
            case TeachCommand.ResumeAtk:
                foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.allObjList.Values)
                {
                    obj.ai.canAtk = true;
                }
                break;

        }
    }

    private void PointToClickHandle(RefTeach curCommand)
    {
        // Ground and Mob need no preparation; One, Two and Three pick a helper. The parameter must
        // be one of these five values and the helpers must already exist, otherwise theFightObj is
        // null below.
        int clickIndex = int.Parse(curCommand.GetCommandParam());
        PlayerFightObj theFightObj = null;
        switch (clickIndex)
        {
            case (int)ClickInstance.Ground:
            case (int)ClickInstance.Mob:
                return;
            case (int)ClickInstance.One:
                theFightObj = fightObjOne;
                break;
            case (int)ClickInstance.Two:
                theFightObj = fightObjTwo;
                break;
            case (int)ClickInstance.Three:
                theFightObj = fightObjThree;
                break;
        }

        theFightObj.AddEnergy(100);
        foreach (SkillActualInfo info in theFightObj.skillInfoMng.skillActualInfoList.Values)
        {
            info.CanCast = true;
        }
    }

    private void OnTeachCommandEnd(object[] _objs)
    {
        RefTeach curCommand = (RefTeach)_objs[0];

        // Actors resume after every command, but only ShowHand goes on to act out a click.
        ResumeActor();
        if (curCommand.TeachCommand != TeachCommand.ShowHand)
        {
            return;
        }
        int clickIndex = int.Parse(curCommand.GetCommandParam());
        switch (clickIndex)
        {
            case (int)ClickInstance.Ground:
                // Ground: the leader walks to this dungeon's "ClickGo" point.
                Vector3 clickPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByID(dungeonId, "ClickGo");
                playerFightObj.commandMng.Push(new Command.Move(clickPos));
                break;
            case (int)ClickInstance.Mob:
                Send.SendMsg(SendType.ShowHeadInfo);
                break;
            case (int)ClickInstance.One:
                fightObjOne.commandMng.Clear();
                // One: the first helper targets the nearest enemy within MaxRange with its active
                // skill. The cast distance is scaled by 1/100 and FixCastDisFactor, e.g. 500
                // becomes 5 times the factor; if the target is beyond it, a speed-up move is
                // queued before the attack.
                RefSkillInfo skillInfo = RefSkillInfo.GetRefSkillInfo(fightObjOne.activeSkillId);
                BaseFightObj obj = SkillUtility.GetNearestObj(fightObjOne, Singleton<ObjectControlMgr>.Instance.GetEnemyList(FightGroupType.Attack), PluginSingleton<GeneralDefine>.Instance.MaxRange);
                float realDistance = Singleton<ObjectControlMgr>.Instance.GetRealCastDistance(obj, skillInfo.CastDistance / 100f * PluginSingleton<GeneralDefine>.Instance.FixCastDisFactor);
                if (!SkillUtility.WithinTheRange(fightObjOne.position, obj.position, realDistance))
                {
                    fightObjOne.commandMng.Push(new Command.SpeedUpMove(obj.position, PluginSingleton<GeneralDefine>.Instance.AutoBattleSpeedUp, realDistance, obj.sid, true));
                }
                fightObjOne.commandMng.Push(new Command.Attack(fightObjOne.activeSkillId, obj));
                break;
            case (int)ClickInstance.Two:
                fightObjTwo.commandMng.Clear();
                // Two: the second helper attacks the boss and every model gets PauseModelAction
                // 1.0; TeachMgr sends 0.0 to all of them when the boss's cast starts.
                fightObjTwo.commandMng.Push(new Command.Attack(fightObjTwo.activeSkillId, bossFightObj));
                foreach (BaseFightObj fightObj in Singleton<ObjectControlMgr>.Instance.allObjList.Values)
                {
                    Send.SendMsg(SendType.PauseModelAction, new object[] { fightObj.sid, 1.0f });
                }
                break;
            case (int)ClickInstance.Three:
                fightObjThree.commandMng.Clear();
                fightObjThree.commandMng.Push(new Command.Attack(fightObjThree.activeSkillId, bossFightObj));
                break;
        }
    }


    private void PauseActor()
    {
        Singleton<ObjectControlMgr>.Instance.PauseActor();
    }

    private void ResumeActor()
    {
        Singleton<ObjectControlMgr>.Instance.ResumeActor();
    }

    protected override IEnumerator CreatBattleTeam(List<CardInfo> players, FightGroupType _groupType)
    {
        // Ignores the players list and creates only the leader, waits one frame, then sets each
        // attacker's warning range to WatchRange / 100 times FixWarningFactor, e.g. 800 gives 8
        // times the factor.
        CreatLeader();
        AddCreatProgress();
        yield return null;
        foreach (BaseFightObj fightObj in Singleton<ObjectControlMgr>.Instance.attackObjList.Values)
        {
            RefCard refCard = RefCard.GetCardData(fightObj.cardId);
            fightObj.warningRange = ((float)refCard.WatchRange / 100) * PluginSingleton<GeneralDefine>.Instance.FixWarningFactor;
        }
    }

    protected override IEnumerator CreatMob()
    {
        // After the base creates the mobs, auto casting and patrol are turned off so they act only
        // when the script tells them; every defender must be a MobFightObj with a MobAI.
        yield return CoDelegator.Coroutine(base.CreatMob());
        foreach (BaseFightObj fightObj in Singleton<ObjectControlMgr>.Instance.defendObjList.Values)
        {
            ((MobAI)fightObj.ai).autoCastSkill = false;
            ((MobAI)fightObj.ai).canPatrol = false;

            if (((MobFightObj)fightObj).cardId == 5025)
            {
                bossFightObj = fightObj;
            }

            RefCard refcard = RefCard.GetCardData(fightObj.cardId);
            fightObj.warningRange = ((float)refcard.WatchRange / 100) * PluginSingleton<GeneralDefine>.Instance.FixWarningFactor;
        }
    }

    protected override void InitBattleTeam()
    {
        // The team is left empty because the leader is built from selectCard in CreatLeader.
        battleTeam.Clear();
    }

    private void CreatLeader()
    {
        // The leader spawns at the point and rotation stored under birthPos and does not help
        // attack other targets; it is added to the object manager before CreatObj and CreatModel
        // are sent.
        Vector3 leaderPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByID(dungeonId, birthPos);
        CardInfo cardInfo = selectCard;
        PlayerFightObj actor = new PlayerFightObj();
        actor.Init(Singleton<SidCreatMgr>.Instance.GetSid(), FightGroupType.Attack, cardInfo, 0, true, 3, 0, 0);
        Vector3 birthEular = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, birthPos);
        actor.ai.helpAttackTarget = false;
        Singleton<ObjectControlMgr>.Instance.AddObj(actor, FightGroupType.Attack);
        Send.SendMsg(SendType.CreatObj, new object[] { actor.sid, actor.teamIndex, cardInfo, FightGroupType.Attack });
        Send.SendMsg(SendType.CreatModel, new object[] { actor.sid, actor.cardId, actor.teamIndex, leaderPos, FightGroupType.Attack, birthEular });

    }

    private void CreatOther()
    {
        Vector3 birthPos = PluginSingleton<MobRefreshMgr>.Instance.GetPosByID(dungeonId, otherBirthPos);
        // Slot 0 is null and the loop starts at 1, so helper i takes stand index i - 1 (0 to 2)
        // and goes into fightObjOne to fightObjThree; the check i == 0 in Init is always false
        // here.
        CardInfo[] cardInfoLis = new CardInfo[] { null, teachCardOne, teachCardTwo, teachCardThree };
        for (int i = 1; i < cardInfoLis.Length; i++)
        {
            CardInfo cardInfo = cardInfoLis[i];
            if (cardInfo == null)
            {
                continue;
            }
            int standIndex = i - 1;
            PlayerFightObj actor = new PlayerFightObj();
            actor.Init(Singleton<SidCreatMgr>.Instance.GetSid(), FightGroupType.Attack, cardInfo, i, i == 0, standIndex, 0, 0);
            Vector3 birthEular = PluginSingleton<MobRefreshMgr>.Instance.GetEularByID(dungeonId, otherBirthPos);
            Quaternion quaternion = Quaternion.Euler(birthEular);
            // Each helper's position is its stand slot around otherBirthPos, turned by that
            // point's stored rotation.
            Vector3 pos = Singleton<ObjectControlMgr>.Instance.GetStandPos(birthPos, quaternion, standIndex, PluginSingleton<GeneralDefine>.Instance.StandRadius);
            Singleton<ObjectControlMgr>.Instance.AddObj(actor, FightGroupType.Attack);
            if (i == 1)
            {
                fightObjOne = actor;
            }
            else if (i == 2)
            {
                fightObjTwo = actor;
            }
            else if (i == 3)
            {
                fightObjThree = actor;
            }
            Send.SendMsg(SendType.CreatObj, new object[] { actor.sid, actor.teamIndex, cardInfo, FightGroupType.Attack });
            Send.SendMsg(SendType.CreatModel, new object[] { actor.sid, actor.cardId, actor.teamIndex, pos, FightGroupType.Attack, birthEular });
        }
    }

    protected override void CheckDefenderDie(BaseFightObj obj)
    {
        // Replaces the base check with a NotifyDie message only, so no victory is triggered here;
        // TeachMgr uses it to start Die-triggered steps.
        Send.SendMsg(SendType.NotifyDie, new object[] { obj });

    }

    /// <summary>
    /// Empty override, so attack state changes do nothing in this dungeon.
    /// </summary>
    protected override void OnAttackStateChange(object[] _objs)
    {

    }
}
