using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 14/2, the answer to make_C0e02_RequirePrivateHistory.
    /// </summary>
    public class S_RequirePrivateHistory
    {
        public class data
        {
            public List<core.ChatMsg.data> msgs = new List<core.ChatMsg.data>();
        }
    }
}
