using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 6/49 (6/48 is S_BeginArenaFight): an arena chest was opened: the prize got first, then
    /// the others; arenaType 1 sky arena, 2 championship, 3 honor arena, any other the arena.
    /// </summary>
    public class S_GuessChestPrize
    {
        public class data
        {
            public int arenaType;
            public List<core.FightPrize.data> prizes = new List<core.FightPrize.data>();
        }
    }
}
