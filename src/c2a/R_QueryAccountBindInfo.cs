/*
 * Holds the account bindings as platform and account string pairs, in a list that starts empty.
 */
using System.Collections.Generic;

namespace c2a
{
    /// <summary>
    /// Reply 241/87, the answer to make_Af157_QueryAccountBindInfo.
    /// </summary>
    public class R_QueryAccountBindInfo
    {
        public class data
        {
            public List<bindInfo> info = new List<bindInfo>();
        }

        public class bindInfo
        {
            public string platform;
            public string account;
        }
    }
}
