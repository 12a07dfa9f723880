using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/21, the answer to make_C2115_Balance_HotHeroRank: the most picked tanks, damage
    /// dealers and supports, and the most banned heroes, as the rank window's four groups show them.
    /// </summary>
    public class S_Balance_HotHeroRank
    {
        public class data
        {
            public List<core.Balance.rank> tankRank = new List<core.Balance.rank>();
            public List<core.Balance.rank> dpsRank = new List<core.Balance.rank>();
            public List<core.Balance.rank> aidRank = new List<core.Balance.rank>();
            public List<core.Balance.rank> banRank = new List<core.Balance.rank>();
        }
    }
}
