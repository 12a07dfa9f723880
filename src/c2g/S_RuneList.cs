using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 8/98, the answer to make_C0862_RuneList.
    /// </summary>
    public class S_RuneList
    {
        public class data
        {
            public List<core.UniformItem.data> items = new List<core.UniformItem.data>();
        }
    }
}
