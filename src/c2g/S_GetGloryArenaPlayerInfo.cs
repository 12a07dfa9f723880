/*
 * Reports the player's glory arena standing: rank and defenders, fight counts and timing values,
 * rank reward amounts, and the win, loss and draw tallies.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/6, the answer to make_C1706_GetGloryArenaPlayerInfo.
    /// </summary>
    public class S_GetGloryArenaPlayerInfo
    {
        public class data
        {
            /// <summary>
            /// The result is a WorldServerResult, as in S_SaveGloryArenaFightReview, not a
            /// GeneralErrorResult.
            /// </summary>
            public WorldServerResult result;
            public List<core.PlayerRankInfo.data> defenders = new List<core.PlayerRankInfo.data>();
            public int rank;
            public int fightTimes;
            public int buyFightTimes;
            public int resetCDtimes;
            public int fightCD;
            public int fightRecoverTime;
            public int curRankRewards;
            public int totalRankRewards;
            public int winTimes;
            public int lossTimes;
            public int drawTimes;
        }
    }
}
