using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 10/90, the answer to make_C0a5a_GuildFinals_PointFightRecords.
    /// </summary>
    public class S_GuildFinals_PointFightRecords
    {
        public class data
        {
            public List<core.SimpleFightReview.data> records = new List<core.SimpleFightReview.data>();
        }
    }
}
