using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 9/2, the answer to make_C0902_FriendRequestList.
    /// </summary>
    public class S_FriendRequestList
    {
        public class data
        {
            public List<core.FriendInfo.data> requests = new List<core.FriendInfo.data>();
        }
    }
}
