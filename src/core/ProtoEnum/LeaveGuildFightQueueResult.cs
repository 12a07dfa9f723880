/*
 * Result codes for leaving the guild fight queue, where 0 means success.
 */
namespace core.ProtoEnum
{
    /// <summary>
    /// S_GuildWar_ReqLeaveGuildFightQueue.result.
    /// </summary>
    public enum LeaveGuildFightQueueResult
    {
        SUCCESS = 0
    }
}
