/*
 * Pairs a result code with the used item's id and the prizes it gave.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 8/5: an item was used.
    /// </summary>
    public class S_UseItem
    {
        public class data
        {
            public GeneralErrorResult res;
            public int itemId;
            public List<core.FightPrize.data> prizeList = new List<core.FightPrize.data>();
        }
    }
}
