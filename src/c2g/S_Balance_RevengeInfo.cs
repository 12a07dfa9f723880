using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/18, the answer to make_C2112_Balance_RevengeInfo.
    /// </summary>
    public class S_Balance_RevengeInfo
    {
        public class data
        {
            public List<core.Balance.player> revengeList = new List<core.Balance.player>();
        }
    }
}
