using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 14/3, the answer to make_C0e03_GetLatestChatMsg.
    /// </summary>
    public class S_GetLatestChatMsg
    {
        public class data
        {
            public List<core.ChatMsg.data> msgs = new List<core.ChatMsg.data>();
        }
    }
}
