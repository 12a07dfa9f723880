using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 10/51: the stronghold picked for a plunder: its defender, his cards (by sid) and their
    /// health, his team, and the guilds ranked by what they took.
    /// </summary>
    public class S_GuildWar_PlunderPrepareInfo
    {
        public class data
        {
            public core.PlayerRankInfo.data defender;
            public List<core.Card.data> cards = new List<core.Card.data>();
            public List<core.TDMineInfo.tdCardInfo> cardHpList = new List<core.TDMineInfo.tdCardInfo>();
            public List<long> battle = new List<long>();
            public List<long> reserve = new List<long>();
            public List<core.GuildWarRank.data> rankList = new List<core.GuildWarRank.data>();
        }
    }
}
