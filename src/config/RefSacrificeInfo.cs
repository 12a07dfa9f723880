using System;

namespace config
{
    /// <summary>
    /// The n-th gold buy (sacrifice) of a day (ID = n, from 1): the crystal it costs and the gold
    /// it gives. A buy beyond the last row is priced as the last row.
    /// </summary>
    public class RefSacrificeInfo : RefData<RefSacrificeInfo>
    {
        public int Cost;
        public int Gain;

        /// <summary>
        /// What count buys cost from today's buy number first (1 for the first buy).
        /// </summary>
        public static int GetSacrificeTotalCost(int first, int count)
        {
            return Sum(first, count, buy => buy.Cost);
        }

        /// <summary>
        /// The gold count buys give from today's buy number first.
        /// </summary>
        public static int GetGetSacrificeTotalGain(int first, int count)
        {
            return Sum(first, count, buy => buy.Gain);
        }

        private static int Sum(int first, int count, Func<RefSacrificeInfo, int> value)
        {
            int total = 0;
            for (int n = first; n < first + count; n++)
            {
                RefSacrificeInfo buy = Find(n) ?? (Rows.Count > 0 ? Rows[Rows.Count - 1] : null);
                total += buy != null ? value(buy) : 0;
            }
            return total;
        }
    }
}
