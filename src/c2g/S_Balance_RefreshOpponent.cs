/*
 * Pairs a GeneralErrorResult with the refreshed opponents, a list of core.Balance.player that
 * starts empty.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 33/10: the opponents were refreshed.
    /// </summary>
    public class S_Balance_RefreshOpponent
    {
        public class data
        {
            public GeneralErrorResult result;
            public List<core.Balance.player> opponents = new List<core.Balance.player>();
        }
    }
}
