/*
 * Runs an arena fight in which the local player steers the attackers by hand. Start sets the
 * guardian positions, registers the fight-start handler and turns off attacker auto-casting, while
 * defenders cast on their own. Player deaths lower each side's count. Replacement attackers take
 * over the dead card's manual settings, and a dead leader triggers ChangeLeader. Victory gathers
 * the attackers around the winning unit for a victory pose and reports the win after a delay.
 * Failure notifies every defender and reports the loss through the sky arena commit.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;
using core;
using DataConfig;
using TJArenaFightResult = core.ProtoEnum.TJArenaFightResult;

//特殊副本――大乱斗（真-斗神塔）
public class ManualArenaDungeon : BaseArenaDungeon
{
    public ManualArenaDungeon(List<CardInfo> _attackBattle, List<CardInfo> _attackLineup, List<core.CheerCard.data> _attackReservePos, RefGuildBuildingLevel _attackBuff,
            List<CardInfo> _defendBattle, List<CardInfo> _defendLineup, List<core.CheerCard.data> _defendReservePos, RefGuildBuildingLevel _defenseBuff)
    {
        dungeonType = DungeonType.MANUAL_ARENA;

        //Attacker
        this.attackBattle = new List<CardInfo>(_attackBattle);
        this.attackLineup = new List<CardInfo>(_attackLineup);
        attackLineup.RemoveAll(Predicate);
        this.attackBuff = _attackBuff;

        //Defender
        this.defendBattle = new List<CardInfo>(_defendBattle);
        this.defendLineup = new List<CardInfo>(_defendLineup);
        defendLineup.RemoveAll(Predicate);
        this.defenseBuff = _defenseBuff;

        limitTime = GeneralDefine.Instance.ArenaLimitTime;
    }
    
    //过程入口
    public override IEnumerator Start()
    {
        BaseWindowWrapper<CombatWindow>.instance.InitCombatWindow();
        // Set before base.Start runs, ahead of the fight setup.
        AttackerGuardianPos = "pos_100";
        DefenderGuardianPos = "pos_200";
        yield return CoDelegator.Coroutine(base.Start());
        // The fight begins as the combat window's intro closes (CombatWindow sends
        // ManualArenaStartSearch for this dungeon), as arena fights begin on ReqClentFightPlot.
        Send.RegisterMsg(SendType.ManualArenaStartSearch, OnBeginFight);

        // Runs after base.Start, once both sides' fight objects exist; attackers neither cast nor
        // pick targets on their own.
        foreach (BaseFightObj obj in ObjectControlMgr.Instance.attackObjList.Values)
        {
            if (obj != null)
            {
                (obj.ai as PlayerAI).autoCastSkill = false;
                (obj.ai as PlayerAI).autoSelect = false;
            }
        }
        foreach (BaseFightObj obj in ObjectControlMgr.Instance.defendObjList.Values)
        {
            if (obj != null)
            {
                (obj.ai as PlayerAI).autoCastSkill = true;
                (obj.ai as PlayerAI).autoSelect = false;
            }
        }
    }
    
    protected override void EndDungeon()
    {
        base.EndDungeon();
        // Removed after the base end handling, so no later ManualArenaStartSearch message restarts
        // the fight.
        Send.UnregisterMsg(SendType.ManualArenaStartSearch, OnBeginFight);
    }

    //创建战斗卡牌
    protected override void CreatLineup(BaseFightObj dieObj)
    {
        // After the base brings in replacements, every attacker copies the dead card's casting,
        // selection and target settings, so manual choices carry over; defenders are left
        // unchanged.
        base.CreatLineup(dieObj);
        if (dieObj.fightGroupType == FightGroupType.Attack)
        {
            foreach (BaseFightObj obj in ObjectControlMgr.Instance.attackObjList.Values)
            {
                if (obj != null)
                {
                    (obj.ai as PlayerAI).autoCastSkill = (dieObj.ai as PlayerAI).autoCastSkill;
                    (obj.ai as PlayerAI).autoSelect = (dieObj.ai as PlayerAI).autoSelect;
                    (obj.ai as PlayerAI).selectTarget = (dieObj.ai as PlayerAI).selectTarget;
                }
            }
        }
    }
    
    //死亡判断
    public override void CheckDie(BaseFightObj dieObj)
    {
        base.CheckDie(dieObj);
        // Only player-role deaths change the counts; summons are ignored.
        if (dieObj.roleType != RoleType.Player)
            return;
        if (dieObj.fightGroupType == FightGroupType.Defend)
        {
            // For example, with defendNumber 3, the third defender death brings it to 0 and raises
            // victory.
            defendNumber--;
            if (defendNumber <= 0 && !ended)
            {
                VictoryHandle();
            }
            CreatLineup(dieObj);
        }
        else if (dieObj.fightGroupType == FightGroupType.Attack)
        {
            attackNumber--;
            // The last attacker's death means failure; otherwise the next card enters, and a dead
            // leader is replaced while the fight is still running.
            if (attackNumber <= 0 && !ended)
            {
                FailHandle();
            }
            else
            {
                CreatLineup(dieObj);
                if (((PlayerFightObj)dieObj).IsLeader && !ended)
                {
                    ChangeLeader();
                }
            }
        }
    }
    
    //胜利处理
    protected override void VictoryHandle()
    {
        ArenaCombatMgr.Instance.Winner = FightGroupType.Attack;

        DelSummon();
        
        // With no winning unit left to gather around, the code takes the plain victory path and
        // ends the dungeon after a delay.
        PlayerFightObj center = GetWinObj();
        if (center == null)
        {
            Debug.LogError("胜利方全部阵亡");
            base.VictoryHandle();
            Launch.Coroutine(DelayHandle(EndDungeon, true));
            return;
        }

        // This quaternion is a 180-degree turn about the Y axis, used both for the stand layout
        // and for the victory pose.
        Quaternion direction = new Quaternion(0, 1, 0, 0);
        Vector3 position = ObjectControlMgr.Instance.GetStandCenterPos(center.position, direction, center.standIndex);
        // Copy of the attacker dictionary taken before the victory commands are queued.
        extraObjList = new Dictionary<int, BaseFightObj>(ObjectControlMgr.Instance.attackObjList);

        foreach (BaseFightObj fightObj in ObjectControlMgr.Instance.attackObjList.Values)
        {
            // Clears any pending skill, then queues a half-second stop, a move to this unit's
            // stand slot and the victory pose, which run in that order.
            fightObj.skillInfoMng.castSkillId = 0;
            Vector3 targetpos = ObjectControlMgr.Instance.GetStandPos(position, direction, ((PlayerFightObj)fightObj).standIndex, GeneralDefine.Instance.StandRadius);
            fightObj.commandMng.Push(new Command.Stop(0.5f));
            fightObj.commandMng.Push(new Command.Move(targetpos, 0 , 0 , false , false ));
            fightObj.commandMng.Push(new Command.Victory(direction));
        }

        Send.SendMsg(SendType.FIGHT_SUCCESS, new object[] { center.sid });
        Launch.Coroutine(ExtraHandle());
        base.VictoryHandle();

        // Set before DelayHandle so the win is sent only after the result-window delay.
        delayTime = GeneralDefine.Instance.ShowResultWindowTime;
        Launch.Coroutine(DelayHandle(SendWinMsg, true));
    }
    
    //失败处理
    protected override void FailHandle()
    {
        DelSummon();
        // Empty entries are skipped; each listed defender gets the result and move messages.
        foreach (BaseFightObj dieobj in ObjectControlMgr.Instance.defendObjList.Values)
        {
            if (dieobj == null) continue;
            Send.SendMsg(SendType.COMBAT_RESULT, new object[] { dieobj.sid });
            Send.SendMsg(SendType.MAKE_MOVE, new object[] { dieobj.sid });
        }

        // Calls the base EndHandle directly, not the base FailHandle.
        base.EndHandle();

        Launch.Coroutine(DelayHandle(SendLostMsg, false));
    }
    
    void SendWinMsg()
    {
        // The win and the loss are both reported through the sky arena commit, together with the
        // checks data.
        ArenaCombatMgr.Instance.SendCommitSkyArenaFightResult(TJArenaFightResult.TJARENA_FIGHTRESULT_WIN, checks);
    }

    void SendLostMsg()
    {
        ArenaCombatMgr.Instance.SendCommitSkyArenaFightResult(TJArenaFightResult.TJARENA_FIGHTRESULT_LOST, checks);
    }
}
