using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 32/20: a dig's penalty: the whole cave grid anew.
    /// </summary>
    public class S_MineCave_DigPenalUpdate
    {
        public class data
        {
            public List<core.MineSlotInfo.data> slots = new List<core.MineSlotInfo.data>();
        }
    }
}
