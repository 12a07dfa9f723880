/*
 * Base for queued commands: the manager assigns actor, calls Start once, ends on the first true
 * Tick with End, and may Cancel.
 */
using UnityEngine;

namespace Command.Detail {
	public class CommandBase {
		public BaseFightObj actor;
		public bool started;

		//命令开始
		public virtual void Start() {
		}

		//命令是否结束
		public virtual bool Tick() {
			return true;
		}

		//命令结束
		public virtual void End() {
		}

		//命令取消
		public virtual void Cancel() {
		}

		//获取debug信息
		public virtual string GetDebugInfo() {
			return "cmd-unnamed";
		}
	}
}
