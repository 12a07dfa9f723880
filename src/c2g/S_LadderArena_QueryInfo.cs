/*
 * Gives the season's state, number, and begin and end times as ints, the player's own LadderPlayer
 * record and the free cards list.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 11/176, the answer to make_C0bb0_LadderArena_QueryInfo.
    /// </summary>
    public class S_LadderArena_QueryInfo
    {
        public class data
        {
            public int seasonState;
            public int season;
            public int seasonBeginTime;
            public int seasonEndTime;
            public core.LadderPlayer.data self;
            public List<core.Card.data> freeCards = new List<core.Card.data>();
        }
    }
}
