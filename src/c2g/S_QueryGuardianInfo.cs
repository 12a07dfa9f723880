/*
 * Lists the guardians and chips, with two guardian sids, battleSid and curSid, held as long
 * values.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 24/1, the answer to make_C1801_QueryGuardianInfo.
    /// </summary>
    public class S_QueryGuardianInfo
    {
        public class data
        {
            public List<GuardianInfo.Data> guardians = new List<GuardianInfo.Data>();
            public long battleSid;
            public long curSid;
            public List<core.UniformItem.data> chips = new List<core.UniformItem.data>();
        }
    }
}
