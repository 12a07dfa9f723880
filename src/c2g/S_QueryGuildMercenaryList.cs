/*
 * Holds two separate Card lists, mercenaries and selfMercenaries, both starting empty.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 17/48, the answer to make_C1130_QueryGuildMercenaryList.
    /// </summary>
    public class S_QueryGuildMercenaryList
    {
        public class data
        {
            public List<core.Card.data> mercenaries = new List<core.Card.data>();
            public List<core.Card.data> selfMercenaries = new List<core.Card.data>();
        }
    }
}
