using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 10/16: the guild war: its GuildWarState, the seconds left in it and the strongholds.
    /// </summary>
    public class S_GuildWar_QueryWarInfo
    {
        public class data
        {
            public int state;
            public int stageRemainTime;
            public List<core.StrongHold.data> strongHolds = new List<core.StrongHold.data>();
        }
    }
}
