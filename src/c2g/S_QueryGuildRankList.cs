using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 16/59, the answer to make_C103b_QueryGuildRankList.
    /// </summary>
    public class S_QueryGuildRankList
    {
        public class data
        {
            public List<core.GuildBrief.data> guilds = new List<core.GuildBrief.data>();
        }
    }
}
