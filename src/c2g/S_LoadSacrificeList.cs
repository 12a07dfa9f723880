/*
 * Holds the bought and remaining counts together with the activity list, which starts empty.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/15, the answer to make_C0c0f_LoadSacrificeList.
    /// </summary>
    public class S_LoadSacrificeList
    {
        public class data
        {
            public int buyTimes;
            public int surplusTimes;
            public List<core.ActivityItem.data> activities = new List<core.ActivityItem.data>();
        }
    }
}
