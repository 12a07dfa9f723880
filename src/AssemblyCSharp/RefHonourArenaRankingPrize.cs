using System.Collections.Generic;

namespace AssemblyCSharp
{
    /// <summary>
    /// A ranking prize of the senior honor arena.
    /// </summary>
    public class RefHonourArenaRankingPrize : RefRankPrize<RefHonourArenaRankingPrize>
    {
        /// <summary>
        /// The prizes by ID.
        /// </summary>
        public static Dictionary<int, RefHonourArenaRankingPrize> honourArenaRankingPrize
        {
            get { return Table; }
        }
    }
}
