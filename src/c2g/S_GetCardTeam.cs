/*
 * Gives one team of the kind named by type as long id lists for the battle, reserve and cheer
 * places, with reservePos as separate CheerCard rows.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 3/8, the answer to make_C0308_GetCardTeam.
    /// </summary>
    public class S_GetCardTeam
    {
        public class data
        {
            public TeamType type;
            public List<long> battle = new List<long>();
            public List<long> reserve = new List<long>();
            public List<core.CheerCard.data> reservePos = new List<core.CheerCard.data>();
            public List<long> cheer = new List<long>();
        }
    }
}
