/*
 * Carries two separate rankings of core.Balance.player rows, rankList and serverRankList, both
 * starting as empty lists.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/8, the answer to make_C2108_Balance_RankInfo.
    /// </summary>
    public class S_Balance_RankInfo
    {
        public class data
        {
            public List<core.Balance.player> rankList = new List<core.Balance.player>();
            public List<core.Balance.player> serverRankList = new List<core.Balance.player>();
        }
    }
}
