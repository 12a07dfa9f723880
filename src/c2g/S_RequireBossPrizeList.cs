using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 5/33, the answer to make_C0521_RequireBossPrizeList.
    /// </summary>
    public class S_RequireBossPrizeList
    {
        public class data
        {
            public List<core.FightPrize.data> prizes = new List<core.FightPrize.data>();
        }
    }
}
