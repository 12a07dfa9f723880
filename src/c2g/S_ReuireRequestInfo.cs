using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 16/22, the answer to make_C1016_ReuireRequestInfo.
    /// </summary>
    public class S_ReuireRequestInfo
    {
        public class data
        {
            public List<core.PlayerRankInfo.data> requests = new List<core.PlayerRankInfo.data>();
        }
    }
}
