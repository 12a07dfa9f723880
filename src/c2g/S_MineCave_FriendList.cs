using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 32/30, the answer to make_C201e_MineCave_FriendList.
    /// </summary>
    public class S_MineCave_FriendList
    {
        public class data
        {
            public List<core.Mine.mineFriend> friends = new List<core.Mine.mineFriend>();
        }
    }
}
