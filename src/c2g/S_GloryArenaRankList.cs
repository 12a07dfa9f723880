/*
 * Carries the current and previous glory arena rankings as PlayerRankInfo rows, plus the invested
 * player, like count and invest reward.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 23/2, the answer to make_C1702_GetGloryArenaRankList.
    /// </summary>
    public class S_GloryArenaRankList
    {
        public class data
        {
            public List<core.PlayerRankInfo.data> curRankList = new List<core.PlayerRankInfo.data>();
            public List<core.PlayerRankInfo.data> preRankList = new List<core.PlayerRankInfo.data>();
            /// <summary>
            /// Unlike the lists, investPlayer has no default and stays null until set.
            /// </summary>
            public core.PlayerRankInfo.data investPlayer;
            public int likeTimes;
            public int investReward;
        }
    }
}
