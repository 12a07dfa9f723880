using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 2/1: the player's roles, after entering.
    /// </summary>
    public class S_RoleList
    {
        public class data
        {
            public bool success;
            public List<core.RoleInfo.data> roles = new List<core.RoleInfo.data>();
        }
    }
}
