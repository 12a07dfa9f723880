using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 8/1, the answer to make_C0801_RequireItemList.
    /// </summary>
    public class S_ItemList
    {
        public class data
        {
            public List<core.UniformItem.data> items = new List<core.UniformItem.data>();
        }
    }
}
