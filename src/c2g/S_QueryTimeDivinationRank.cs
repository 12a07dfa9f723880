/*
 * Gives the player's own score and rank with the ranking's rows as PlayerRankInfo.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/27, the answer to make_C0c1b_QueryTimeDivinationRank.
    /// </summary>
    public class S_QueryTimeDivinationRank
    {
        public class data
        {
            public int score;
            public int rank;
            public List<core.PlayerRankInfo.data> rankList = new List<core.PlayerRankInfo.data>();
        }
    }
}
