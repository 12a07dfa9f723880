/*
 * Pairs the commit's result code with the prize as UniformItem rows, in a list that starts empty.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 18/34, the answer to make_C1222_GuildTD_CommitFightResult.
    /// </summary>
    public class S_GuildTD_CommitFightResult
    {
        public class data
        {
            public GeneralErrorResult result;
            public List<core.UniformItem.data> prize = new List<core.UniformItem.data>();
        }
    }
}
