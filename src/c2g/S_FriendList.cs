using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 9/1, the answer to make_C0901_FriendList.
    /// </summary>
    public class S_FriendList
    {
        public class data
        {
            public List<core.FriendInfo.data> friends = new List<core.FriendInfo.data>();
        }
    }
}
