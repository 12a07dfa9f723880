using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// A guild dungeon level and its monsters.
    /// </summary>
    public class GuildLevel
    {
        public class data
        {
            public int levelId;
            public List<GuildLevelMob.data> mobs = new List<GuildLevelMob.data>();
        }
    }
}
