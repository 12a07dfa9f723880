/*
 * Reports a dig with a result code, the prizes, a critical count, the isOpenSecret flag and the
 * slot record, null until set.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/18: a mine slot was dug.
    /// </summary>
    public class S_MineCave_DigMine
    {
        public class data
        {
            public GeneralErrorResult result;
            public List<core.FightPrize.data> prizes = new List<core.FightPrize.data>();
            public int criticalNum;
            public bool isOpenSecret;
            public core.MineSlotInfo.data slot;
        }
    }
}
