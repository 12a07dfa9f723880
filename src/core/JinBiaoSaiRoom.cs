using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// A championship room: its players and groups.
    /// </summary>
    public class JinBiaoSaiRoom
    {
        public class data
        {
            public List<PlayerRankInfo.data> players = new List<PlayerRankInfo.data>();
            public List<JinBiaoSaiGroup.data> groups = new List<JinBiaoSaiGroup.data>();
        }
    }
}
