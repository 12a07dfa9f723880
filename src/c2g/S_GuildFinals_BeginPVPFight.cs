/*
 * Carries a guild finals PvP fight start: a result code, the fight's id, and a server id and
 * player id.
 */
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 10/85, the answer to make_C0a55_GuildFinals_BeginPVPFight.
    /// </summary>
    public class S_GuildFinals_BeginPVPFight
    {
        public class data
        {
            public GeneralErrorResult res;
            public long fightID;
            public int serverId;
            public long playerId;
        }
    }
}
