/*
 * Gives the endless level and rank, the reset count, whether a sweep reward waits, the level the
 * sweep began at, and the buff ids.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 5/64, the answer to make_C0540_QueryEndlessInfo.
    /// </summary>
    public class S_QueryEndlessInfo
    {
        public class data
        {
            public int level;
            public int rank;
            public int resetCount;
            public bool waitSweepReward;
            public int beginSweepLevel;
            public List<int> buffIds = new List<int>();
        }
    }
}
