using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply the result of a card inherit.
    /// </summary>
    public class S_CardInherit
    {
        public class data
        {
            public long toCardSid;
            public List<core.FightPrize.data> prize = new List<core.FightPrize.data>();
        }
    }
}
