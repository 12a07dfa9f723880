using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 3/53, the answer to make_C0333_QueryCommissionInfo (3/51): the hire rewards waiting, one a
    /// friend who hired the player's card.
    /// </summary>
    public class S_QueryCommissionInfo
    {
        public class Commission
        {
            public int id;
            public string friendName = string.Empty;
            public int rewardNum;
        }

        public class data
        {
            public List<Commission> rewards = new List<Commission>();
        }
    }
}
