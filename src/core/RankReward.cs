using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// The reward of a range of ranks.
    /// </summary>
    public class RankReward
    {
        public class data
        {
            public int beginRank;
            public int endRank;
            public List<FightPrize.data> prizes = new List<FightPrize.data>();
        }
    }
}
