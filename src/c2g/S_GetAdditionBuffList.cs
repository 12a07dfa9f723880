using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 1/204, the answer to make_C01cc_GetAdditionBuffList.
    /// </summary>
    public class S_GetAdditionBuffList
    {
        public class data
        {
            public List<int> buffIds = new List<int>();
        }
    }
}
