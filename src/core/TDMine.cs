using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// A tower-defence mine held by a player: the mine (RefTDMine id), its owner, his three defence
    /// teams and the cards that have attacked it.
    /// </summary>
    public class TDMine
    {
        public class data
        {
            public int mineId;
            public OtherPlayerTeam.data owner;
            public List<OtherPlayerTeam.data> teams = new List<OtherPlayerTeam.data>();
            public List<long> useCards = new List<long>();
        }
    }
}
