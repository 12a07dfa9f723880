using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 16/64, the answer to make_C1040_QueryGuildDungeonList.
    /// </summary>
    public class S_QueryGuildDungeonList
    {
        public class data
        {
            public List<core.GuildDungeonInfo.data> dungeons = new List<core.GuildDungeonInfo.data>();
        }
    }
}
