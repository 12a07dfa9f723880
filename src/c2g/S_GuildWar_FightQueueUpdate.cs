using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 23/52: the guild fight queue of a stronghold changed.
    /// </summary>
    public class S_GuildWar_FightQueueUpdate
    {
        public class data
        {
            public int id;
            public List<GuildWarFightQueueItem.data> queue = new List<GuildWarFightQueueItem.data>();
        }
    }
}
