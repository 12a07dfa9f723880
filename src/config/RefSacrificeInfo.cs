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
        /// What count buys cost after bought buys today.
        /// </summary>
        public static int GetSacrificeTotalCost(int bought, int count)
        {
            return Sum(bought, count, buy => buy.Cost);
        }

        /// <summary>
        /// The gold count buys give after bought buys today.
        /// </summary>
        public static int GetGetSacrificeTotalGain(int bought, int count)
        {
            return Sum(bought, count, buy => buy.Gain);
        }

        private static int Sum(int bought, int count, Func<RefSacrificeInfo, int> value)
        {
            int total = 0;
            for (int n = bought + 1; n <= bought + count; n++)
            {
                RefSacrificeInfo buy = Find(n) ?? (Rows.Count > 0 ? Rows[Rows.Count - 1] : null);
                total += buy != null ? value(buy) : 0;
            }
            return total;
        }
    }
}
