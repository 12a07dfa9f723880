/*
 * Steps through a tutorial script, a list of RefTeach commands loaded by group. ExecuteCommand
 * takes the head of the list, stores it as curCommand and broadcasts TeachCommandStart.
 * EndCurCommand broadcasts TeachCommandEnd and starts the next command according to its
 * TriggerType: at once, after a timer, or later from handlers for leaving battle or a mob dying.
 * Handlers registered in Init end the current command when its end condition is met: a click on
 * its ID, the boss starting a cast, a camera move finishing or a helper stopping. Clear
 * unregisters everything Init registers.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeachMgr : Singleton<TeachMgr>
{
    List<RefTeach> teachList = new List<RefTeach>();
    public RefTeach curCommand = null;
    public bool isStart = false;
    /// <summary>
    /// Defaults that the TeachDungeon constructor overwrites.
    /// </summary>
    public int selectCard = 5001;
    public string selectName = GameMessage.GetLang("Cupid");
    public TeachMgr()
    {
    }

    public void Init(int _teachGroup)
    {
        isStart = true;
        // Replaces any list left from an earlier group.
        teachList = RefTeach.GetTeachList(_teachGroup);
        Send.RegisterMsg(SendType.CastStart, OnCastStart);
        Send.RegisterMsg(SendType.BattleStateChange, OnBattleStateChange);
        Send.RegisterMsg(SendType.TeachClick, OnTeachClick);
        Send.RegisterMsg(SendType.CameraMoveEnd, OnCameraMoveEnd);
        Send.RegisterMsg(SendType.NotifyDie, OnNotifyDie);
        Req.RegisterMsg(ReqType.SN_ACTOR_VALA, OnNotifyStop);
        WinMsg.RegisterMsg(WinMsgType.OnReconnectLoginRoleList, OnLogoutCallBack);
    }

    public void Clear()
    {
        curCommand = null;
        teachList.Clear();
        Send.UnregisterMsg(SendType.CastStart, OnCastStart);
        Send.UnregisterMsg(SendType.BattleStateChange, OnBattleStateChange);
        Send.UnregisterMsg(SendType.TeachClick, OnTeachClick);
        Send.UnregisterMsg(SendType.CameraMoveEnd, OnCameraMoveEnd);
        Send.UnregisterMsg(SendType.NotifyDie, OnNotifyDie);
        Req.UnregisterMsg(ReqType.SN_ACTOR_VALA, OnNotifyStop);
        WinMsg.UnregisterMsg(WinMsgType.OnReconnectLoginRoleList, OnLogoutCallBack);
    }

    public void ExecuteCommand()
    {
        // An empty list ends the tutorial: isStart is cleared and the window unloads.
        if (teachList.Count == 0)
        {
            isStart = false;
            TeachWindow.instance.UnloadResource();
            return;
        }
        // Commands run strictly from the front of the list.
        RefTeach theCommand = teachList[0];
        teachList.Remove(theCommand);

        curCommand = theCommand;

        Send.SendMsg(SendType.TeachCommandStart, new object[] { curCommand });
        if (curCommand.TeachCommand == TeachCommand.ShowWord)
        {
            TeachWindow.instance.StartTeach(theCommand);
        }

        // UnPause is sent for every command type except the five listed.
        if (curCommand.TeachCommand != TeachCommand.ShowWord
            && curCommand.TeachCommand != TeachCommand.ShowHand
            && curCommand.TeachCommand != TeachCommand.StopAtk
            && curCommand.TeachCommand != TeachCommand.ResumeAtk
            && curCommand.TeachCommand != TeachCommand.ShowTip)
        {
            Send.SendMsg(SendType.UnPause);
        }
        // A BigTerm command ends as soon as it starts, so the next step follows in the same call.
        if (curCommand.EndType == EndType.BigTerm)
        {
            EndCurCommand();
        }
    }

    public void EndCurCommand()
    {
        // When nothing is queued, only UnPause is sent; TeachCommandEnd is not broadcast and
        // curCommand stays set.
        if (teachList.Count == 0)
        {
            Send.SendMsg(SendType.UnPause);
            return;
        }
        Send.SendMsg(SendType.TeachCommandEnd, new object[] { curCommand });
        curCommand = null;
        RefTeach nextCommand = teachList[0];
        // SmallTerm runs the next command at once and returns without sending UnPause.
        if (nextCommand.TriggerType == TriggerType.SmallTerm)
        {
            ExecuteCommand();
            return;
        }
        else if (nextCommand.TriggerType == TriggerType.Timer)
        {
            // TriggerParam is in milliseconds, e.g. 1500 waits 1.5 seconds; trigger types not
            // handled here wait for the message handlers below.
            float waitTime = nextCommand.TriggerParam / 1000f;
            Launch.Coroutine(WaitTime(waitTime));
        }
        Send.SendMsg(SendType.UnPause);
    }

    private System.Collections.IEnumerator WaitTime(float time)
    {
        yield return new WaitForSeconds(time);
        ExecuteCommand();
    }

    private void OnBattleStateChange(object[] _objs)
    {
        // Acts only when the battle state changes to out of battle.
        bool inBattle = (bool)_objs[0];
        if (inBattle)
        {
            return;
        }
        if (teachList.Count == 0)
        {
            return;
        }
        RefTeach nextCommand = teachList[0];
        if (nextCommand.TriggerType == TriggerType.OutOfBattle)
        {
            ExecuteCommand();
        }
    }

    private void OnNotifyDie(object[] _objs)
    {
        BaseFightObj obj = (BaseFightObj)_objs[0];
        if (teachList.Count == 0)
        {
            return;
        }
        RefTeach nextCommand = teachList[0];
        if (nextCommand.TriggerType != TriggerType.Die)
        {
            return;
        }
        // Only a mob's death starts a Die-triggered step.
        if (obj is MobFightObj)
        {
            ExecuteCommand();
        }
    }

    private void OnCastStart(object[] _objs)
    {
        int actorSid = (int)_objs[0];
        if (curCommand == null)
        {
            return;
        }
        // The current dungeon must be a TeachDungeon for this cast; once the boss's cast ends the
        // step, every model gets PauseModelAction 0.0.
        if (curCommand.EndType == EndType.SkillStart
            && ((TeachDungeon)Singleton<DungeonMgr>.Instance.CurDungeon).bossFightObj.sid == actorSid)
        {
            EndCurCommand();
            foreach (BaseFightObj obj in Singleton<ObjectControlMgr>.Instance.allObjList.Values)
            {
                Send.SendMsg(SendType.PauseModelAction, new object[] { obj.sid, 0.0f });
            }
        }
    }

    private void OnTeachClick(object[] _objs)
    {
        int address = (int)_objs[0];
        if (curCommand == null)
        {
            return;
        }
        // The clicked value must equal the current command's ID.
        if (curCommand.ID == address)
        {
            EndCurCommand();
        }
    }


    private void OnNotifyStop(object[] _objs)
    {
        int sid = (int)_objs[0];
        if (curCommand == null)
        {
            return;
        }
        // Acts only for an OtherMove step that ends on MoveEnd, and only when a player other than
        // the leader stops.
        if (curCommand.TeachCommand != TeachCommand.OtherMove
            || curCommand.EndType != EndType.MoveEnd)
        {
            return;
        }
        BaseFightObj theObj = Singleton<ObjectControlMgr>.Instance.GetObject(sid);
        if (theObj is PlayerFightObj)
        {
            if (theObj.sid != ((TeachDungeon)Singleton<DungeonMgr>.Instance.CurDungeon).playerFightObj.sid)
            {
                EndCurCommand();
            }
        }
    }

    private void OnLogoutCallBack(object[] _objs)
    {
        // On the reconnect role list message during a tutorial, the script is dropped and the game
        // unpaused.
        if (Singleton<DungeonMgr>.Instance.CurDungeon != null
            && Singleton<DungeonMgr>.Instance.CurDungeon.dungeonType == DungeonType.Teach)
        {
            Singleton<TeachMgr>.Instance.Clear();
            Send.SendMsg(SendType.UnPause);
        }
    }

    private void OnCameraMoveEnd(object[] _objs)
    {
        if (curCommand == null)
        {
            return;
        }
        if (curCommand.TeachCommand != TeachCommand.CameraMove)
        {
            return;
        }
        EndCurCommand();
    }
}
