using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/21, the answer to make_C2115_Balance_HotHeroRank.
    /// </summary>
    public class S_Balance_HotHeroRank
    {
        public class data
        {
            public List<core.Balance.rank> attackRank = new List<core.Balance.rank>();
            public List<core.Balance.rank> defendRank = new List<core.Balance.rank>();
            public List<core.Balance.rank> banRank = new List<core.Balance.rank>();
        }
    }
}
