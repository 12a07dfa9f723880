/*
 * Gives the cave's slots as MineSlotInfo rows, together with the dig, reset and digger purchase
 * counts.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 32/17, the answer to make_C2011_MineCave_QueryCaveInfo.
    /// </summary>
    public class S_MineCave_QueryCaveInfo
    {
        public class data
        {
            public List<core.MineSlotInfo.data> slots = new List<core.MineSlotInfo.data>();
            public int digNum;
            public int resetNum;
            public int buyDiggerTimes;
        }
    }
}
