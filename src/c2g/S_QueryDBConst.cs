using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 2/80, the answer to make_C0250_QueryDBConst.
    /// </summary>
    public class S_QueryDBConst
    {
        public class data
        {
            public List<core.DBConst.data> items = new List<core.DBConst.data>();
        }
    }
}
