using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 33/1: the balance arena's opponents.
    /// </summary>
    public class S_Balance_OpponentInfo
    {
        public class data
        {
            public List<core.Balance.player> opponents = new List<core.Balance.player>();
        }
    }
}
