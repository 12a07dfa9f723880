using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/2, the answer to make_C2102_Balance_HeroInfo.
    /// </summary>
    public class S_Balance_HeroInfo
    {
        public class data
        {
            public List<int> unlockIds = new List<int>();
            public List<int> weekFreeIds = new List<int>();
        }
    }
}
