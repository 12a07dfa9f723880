using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 18/40: a mine was swept.
    /// </summary>
    public class S_GuildTD_SweepMine
    {
        public class data
        {
            public GeneralErrorResult result;
            public List<core.FightPrize.data> prizeList = new List<core.FightPrize.data>();
        }
    }
}
