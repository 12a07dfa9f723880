using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/54: the recharge lottery's prize grids changed.
    /// </summary>
    public class S_UpdateRechargeLotteryList
    {
        public class data
        {
            public List<core.DrawGrid.data> grids = new List<core.DrawGrid.data>();
        }
    }
}
