/*
 * Reports a crystal draw with a result code and the awards as core.FightPrize rows. gridNos is a
 * separate integer list, and isTen flags a ten draw.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 12/171: the crystal draw's result.
    /// </summary>
    public class S_CrystalDraw
    {
        public class data
        {
            public GeneralErrorResult ret;
            public List<core.FightPrize.data> awards = new List<core.FightPrize.data>();
            public int freeNum;
            public List<int> gridNos = new List<int>();
            public bool isTen;
        }
    }
}
