using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// The anti-cheat record a fight commit sends: the cards and monsters as they fought.
    /// </summary>
    public class FightCheck
    {
        public class data
        {
            public List<CardCheck.data> cards = new List<CardCheck.data>();
            public List<MonsterCheck.data> monsters = new List<MonsterCheck.data>();
        }
    }
}
