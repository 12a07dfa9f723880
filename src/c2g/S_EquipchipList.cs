using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 8/3, the answer to make_C0803_RequireEquipchipList.
    /// </summary>
    public class S_EquipchipList
    {
        public class data
        {
            public List<core.UniformItem.data> items = new List<core.UniformItem.data>();
        }
    }
}
