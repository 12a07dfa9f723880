using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/25: a reward box was opened.
    /// </summary>
    public class S_MineCave_OpenRewardBox
    {
        public class data
        {
            public GeneralErrorResult result;
            public List<core.FightPrize.data> prizes = new List<core.FightPrize.data>();
        }
    }
}
