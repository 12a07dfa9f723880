using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 3/4: cards were added.
    /// </summary>
    public class S_AddCard
    {
        public class data
        {
            public List<core.Card.data> cards = new List<core.Card.data>();
        }
    }
}
