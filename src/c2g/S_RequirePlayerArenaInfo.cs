/*
 * Holds the arena info reply's data: a score and the opponent list.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 6/1, the answer to make_C0601_RequirePlayerArenaInfo.
    /// </summary>
    public class S_RequirePlayerArenaInfo
    {
        public class data
        {
            public long score;
            /// <summary>
            /// Starts as an empty list rather than null.
            /// </summary>
            public List<core.PlayerRankInfo.data> opponents = new List<core.PlayerRankInfo.data>();
        }
    }
}
