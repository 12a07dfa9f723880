using System.Collections.Generic;

namespace c2a
{
    /// <summary>
    /// Reply 241/0, the answer to make_Af100_ServerList.
    /// </summary>
    public class R_ServerList
    {
        public class data
        {
            public List<core.ServerInfo.data> servers = new List<core.ServerInfo.data>();
            public string recommendServerIDs;
        }
    }
}
