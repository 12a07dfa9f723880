using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 22/1, the answer to make_C1601_GetSignetInfo.
    /// </summary>
    public class S_GetSignetInfo
    {
        public class data
        {
            public List<core.UniformItem.data> items = new List<core.UniformItem.data>();
        }
    }
}
