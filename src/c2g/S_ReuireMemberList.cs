using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 16/24, the answer to make_C1018_ReuireMemberList.
    /// </summary>
    public class S_ReuireMemberList
    {
        public class data
        {
            public List<core.GuildMember.data> members = new List<core.GuildMember.data>();
        }
    }
}
