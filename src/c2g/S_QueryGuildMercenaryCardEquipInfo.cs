using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 17/53, the answer to make_C1135_QueryGuildMercenaryCardEquipInfo.
    /// </summary>
    public class S_QueryGuildMercenaryCardEquipInfo
    {
        public class data
        {
            public long sId;
            public List<int> equipRuneId = new List<int>();
        }
    }
}
