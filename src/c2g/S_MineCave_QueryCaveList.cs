using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 32/16, the answer to make_C2010_MineCave_QueryCaveList.
    /// </summary>
    public class S_MineCave_QueryCaveList
    {
        public class data
        {
            public List<core.MineCaveInfo.data> caves = new List<core.MineCaveInfo.data>();
        }
    }
}
