/*
 * Describes the crystal draw panel with the crystal cost for one and for ten draws, the free draws
 * left, the pond and two row lists.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/172, the answer to make_C0cac_CrystalDrawPartInfo.
    /// </summary>
    public class S_CrystalDrawPartInfo
    {
        public class data
        {
            public int onceCrystalConsume;
            public int tenCrystalConsume;
            public int freeNum;
            public int pond;
            /// <summary>
            /// Starts as an empty string rather than null, so string operations on it need no null
            /// check.
            /// </summary>
            public string lastWinner = string.Empty;
            public int fullPondGrid;
            public List<core.DrawGrid.data> grids = new List<core.DrawGrid.data>();
            public List<core.CrystalDrawAwarded.data> awardedList = new List<core.CrystalDrawAwarded.data>();
        }
    }
}
