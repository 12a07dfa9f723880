/*
 * Holds the mine list, a separate list of sweep mine ids and a search count; both lists start
 * empty.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 18/16, the answer to make_C1210_GuildTDInfo.
    /// </summary>
    public class S_GuildTDInfo
    {
        public class data
        {
            public List<core.TDMine.data> mines = new List<core.TDMine.data>();
            public List<int> sweepMineIds = new List<int>();
            public int searchTimes;
        }
    }
}
