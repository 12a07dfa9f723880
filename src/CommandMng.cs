/*
 * Holds one actor's command queue and runs its head each frame. Tick gives an unstarted head the
 * actor and starts it, then ends and removes it once its Tick returns true. Clear cancels only a
 * started head before emptying the list, while RemoveCurrent cancels the head whether started or
 * not.
 */
using System.Collections.Generic;
using UnityEngine;
using Command.Detail;

public class CommandMng {
	BaseFightObj obj;
	List<CommandBase> cmdList = new List<CommandBase>();

	public CommandBase current {
		get {
			return (cmdList.Count > 0) ? cmdList[0] : null;
		}
	}

	public CommandMng(BaseFightObj _actor) {
		obj = _actor;
	}

	public bool hasCommand {
		get {
			return (cmdList.Count > 0);
		}
	}

	public void Tick() {
		// 取一个命令
		CommandBase cmd = current;
		if (cmd != null) {
			//如果还木有开始，就开始，赋予角色身份
			if (cmd.started == false) {
				cmd.actor = obj;
				cmd.Start();
				cmd.started = true;
			}

			//命令在执行，并且这个命令结束了
			if (cmd.Tick()) {
				cmd.End();
				//此时队列里可能已经有其他的命令顶掉被删除的位置
				if (cmdList.Count > 0) {
					// Start, Tick or End may have pushed a new front command or cleared the list,
					// so the finished command is removed by reference.
					bool canDel = object.ReferenceEquals(current, cmd);
					if (canDel)
						cmdList.RemoveAt(0);
					else
						cmdList.Remove(cmd);
				}
			}
		}
	}

	//清除所有命令
	public void Clear() {
		if (cmdList.Count > 0) {
			Send.SendMsg(SendType.FIGHT_FOR_CLEAR_OBJ_COMMAND, obj.sid);
			if (cmdList[0].started)
				cmdList[0].Cancel();
			cmdList.Clear();
		}
	}

	//添加命令到队列最后
	public void Push(CommandBase _cmd) {
		cmdList.Add(_cmd);
	}

	//添加命令到队列开头
	public void PushFront(CommandBase _cmd) {
		cmdList.Insert(0, _cmd);
	}

	//从队列头部移除第一个命令，并返回该命令
	public CommandBase RemoveCurrent() {
		if (cmdList.Count > 0) {
			CommandBase _ret = cmdList[0];
			_ret.Cancel();
			cmdList.RemoveAt(0);
			return _ret;
		}
		return null;
	}
}
