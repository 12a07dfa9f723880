/*
 * Pairs the draw's result code with the drawn card items and a lucky flag; items starts as an
 * empty list.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/34: cards were drawn.
    /// </summary>
    public class S_DrawRandomCards
    {
        public class data
        {
            public GeneralErrorResult res;
            public List<core.DrawCardItem.data> items = new List<core.DrawCardItem.data>();
            public bool lucky;
        }
    }
}
