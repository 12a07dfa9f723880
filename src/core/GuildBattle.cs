using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// A guild on a finals battlefield: its sid, the fights it has left and its members.
    /// </summary>
    public class GuildBattle
    {
        public class data
        {
            public long guildId;
            public int pvpCount;
            public int multiTrialCount;
            public int singleTrialCount;
            public List<PlayerRankInfo.data> members = new List<PlayerRankInfo.data>();
        }
    }
}
