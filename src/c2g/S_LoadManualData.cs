using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 3/96, the answer to make_C0360_LoadManualData.
    /// </summary>
    public class S_LoadManualData
    {
        public class data
        {
            public List<int> cardIds = new List<int>();
        }
    }
}
