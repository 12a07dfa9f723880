using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 12/52: the recharge draw's result.
    /// </summary>
    public class S_SubmitRechargeLottery
    {
        public class data
        {
            public GeneralErrorResult ret;
            public List<int> grids = new List<int>();
        }
    }
}
