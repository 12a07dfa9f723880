using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 33/12: a reward card was flipped.
    /// </summary>
    public class S_Balance_ChoosePrize
    {
        public class data
        {
            public GeneralErrorResult result;
            public List<core.Balance.item> items = new List<core.Balance.item>();
        }
    }
}
