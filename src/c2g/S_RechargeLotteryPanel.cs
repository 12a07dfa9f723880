using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/51: the recharge lottery: the activity and its prize grids.
    /// </summary>
    public class S_RechargeLotteryPanel
    {
        public class data
        {
            public core.RLActivityInfo.data info;
            public List<core.DrawGrid.data> grids = new List<core.DrawGrid.data>();
        }
    }
}
