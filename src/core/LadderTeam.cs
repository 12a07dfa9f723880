using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// A ladder team: the cards in battle and in reserve, by sid.
    /// </summary>
    public class LadderTeam
    {
        public class data
        {
            public List<long> battle = new List<long>();
            public List<long> reserve = new List<long>();
        }
    }
}
