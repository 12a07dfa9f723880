using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 8/4, the answer to make_C0804_RequireCardchipList.
    /// </summary>
    public class S_CardchipList
    {
        public class data
        {
            public List<core.UniformItem.data> items = new List<core.UniformItem.data>();
        }
    }
}
