/*
 * Holds the VIP state reply: level, experience and the gifts bought.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 2/7: the VIP state.
    /// </summary>
    public class S_UpdateVIPInfo
    {
        public class data
        {
            public int vipLevel;
            public int vipExp;
            /// <summary>
            /// Starts empty, not null.
            /// </summary>
            public List<int> boughtGifts = new List<int>();
        }
    }
}
