using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 3/1, the answer to make_C0301_RequireCardList.
    /// </summary>
    public class S_CardList
    {
        public class data
        {
            public List<core.Card.data> cards = new List<core.Card.data>();
        }
    }
}
