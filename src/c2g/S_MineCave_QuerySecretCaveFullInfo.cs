/*
 * Returns the secret cave with a result code, its slots and treasure boxes as separate lists, a
 * price and the explore count left.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/24: the secret cave in full.
    /// </summary>
    public class S_MineCave_QuerySecretCaveFullInfo
    {
        public class data
        {
            public GeneralErrorResult result;
            public List<core.SecretSlotInfo.data> slots = new List<core.SecretSlotInfo.data>();
            public List<core.TreasureBoxInfo.data> boxes = new List<core.TreasureBoxInfo.data>();
            public int price;
            public int canExploreTimes;
        }
    }
}
