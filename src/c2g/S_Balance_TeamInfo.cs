using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/3: the balance arena team.
    /// </summary>
    public class S_Balance_TeamInfo
    {
        public class data
        {
            public long cid;
            public List<int> cardIds = new List<int>();
        }
    }
}
