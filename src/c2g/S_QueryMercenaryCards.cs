/*
 * Offers mercenary cards in two lists, friendCards and recommendCards, both MercenaryCardInfo rows
 * that start empty.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 3/49, the answer to make_C0331_QueryMercenaryCards.
    /// </summary>
    public class S_QueryMercenaryCards
    {
        public class data
        {
            public List<core.MercenaryCardInfo.data> friendCards = new List<core.MercenaryCardInfo.data>();
            public List<core.MercenaryCardInfo.data> recommendCards = new List<core.MercenaryCardInfo.data>();
        }
    }
}
