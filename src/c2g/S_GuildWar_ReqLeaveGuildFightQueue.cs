using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/51: the guild fight queue was left.
    /// </summary>
    public class S_GuildWar_ReqLeaveGuildFightQueue
    {
        public class data
        {
            public LeaveGuildFightQueueResult result;
        }
    }
}
