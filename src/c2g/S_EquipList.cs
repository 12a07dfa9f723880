using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 8/2, the answer to make_C0802_RequireEquipList.
    /// </summary>
    public class S_EquipList
    {
        public class data
        {
            public List<core.Equip.data> equips = new List<core.Equip.data>();
        }
    }
}
