using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 14/0: the unlocked cheer slots.
    /// </summary>
    public class S_CheerInfo
    {
        public class data
        {
            public List<int> unlockCheer = new List<int>();
        }
    }
}
