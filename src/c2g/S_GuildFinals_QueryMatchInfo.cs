/*
 * Carries the finals bracket: a result code, an integer state with its remaining time, the guild
 * list and the match list.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 10/80: the guild war finals bracket.
    /// </summary>
    public class S_GuildFinals_QueryMatchInfo
    {
        public class data
        {
            public GeneralErrorResult res;
            public int state;
            public int remainTime;
            /// <summary>
            /// Guilds and matches are separate lists, and nothing in this class links a match to
            /// its guilds.
            /// </summary>
            public List<core.GuildWarRank.data> guilds = new List<core.GuildWarRank.data>();
            public List<core.GuildFinalMatch.data> matches = new List<core.GuildFinalMatch.data>();
        }
    }
}
