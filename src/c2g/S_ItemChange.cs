using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 8/6: new counts of some items (a count of 0: the item is gone).
    /// </summary>
    public class S_ItemChange
    {
        public class data
        {
            public List<core.UniformItem.data> items = new List<core.UniformItem.data>();
        }
    }
}
