using System;

namespace Command
{
    /// <summary>
    /// A command that runs an action when it reaches the head of the queue, then ends.
    /// </summary>
    public class CallBack : Command.Detail.CommandBase
    {
        private readonly Action action;

        public CallBack(Action _action)
        {
            action = _action;
        }

        public override void Start()
        {
            if (action != null)
            {
                action();
            }
        }
    }
}
