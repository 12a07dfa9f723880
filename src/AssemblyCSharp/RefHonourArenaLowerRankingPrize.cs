using System.Collections.Generic;

namespace AssemblyCSharp
{
    /// <summary>
    /// A ranking prize of the lower honor arena.
    /// </summary>
    public class RefHonourArenaLowerRankingPrize : RefRankPrize<RefHonourArenaLowerRankingPrize>
    {
        /// <summary>
        /// The prizes by ID.
        /// </summary>
        public static Dictionary<int, RefHonourArenaLowerRankingPrize> honourArenaLowerRankingPrize
        {
            get { return Table; }
        }
    }
}
