using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 16/65, the answer to make_C1041_QueryGuildLevelList.
    /// </summary>
    public class S_QueryGuildLevelList
    {
        public class data
        {
            public List<core.GuildLevel.data> levels = new List<core.GuildLevel.data>();
        }
    }
}
