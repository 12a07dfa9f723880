using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 5/32, the answer to make_C0520_RequireBossLevelList.
    /// </summary>
    public class S_RequireBossLevelList
    {
        public class data
        {
            public List<int> bosses = new List<int>();
        }
    }
}
