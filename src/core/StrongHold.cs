using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// A guild-war stronghold: its id, quality, StrongHoldState, the guild holding it and the
    /// players guarding it.
    /// </summary>
    public class StrongHold
    {
        public class data
        {
            public int id;
            public int quality;
            public int state;
            public string ownerGuildName = string.Empty;
            public int serverId;
            public List<long> defenderCids = new List<long>();
        }
    }
}
