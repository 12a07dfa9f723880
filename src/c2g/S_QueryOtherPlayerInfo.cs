/*
 * Answers a lookup with a WorldServerResult, the server id, cid and team type, and the team
 * itself, which is null until set.
 */
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 2/48, the answer to make_C0230_QueryOtherPlayerInfo.
    /// </summary>
    public class S_QueryOtherPlayerInfo
    {
        public class data
        {
            public WorldServerResult result;
            public int serverId;
            public long cid;
            public int teamType;
            public core.OtherPlayerTeam.data teamInfo;
        }
    }
}
