using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 8/104: the runes a card wears.
    /// </summary>
    public class S_CardRuneList
    {
        public class data
        {
            public long sId;
            public List<int> runeIds = new List<int>();
        }
    }
}
