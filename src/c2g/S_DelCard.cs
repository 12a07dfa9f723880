using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 3/3: cards were deleted.
    /// </summary>
    public class S_DelCard
    {
        public class data
        {
            public bool success;
            public List<long> sIds = new List<long>();
        }
    }
}
