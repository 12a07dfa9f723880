using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// The player's run in the activity tower: his cards' state and the buffs won.
    /// </summary>
    public class ActivityTowerProgress
    {
        public class data
        {
            public List<EndlessCardInfo.data> card = new List<EndlessCardInfo.data>();
            public List<int> buffIds = new List<int>();
        }
    }
}
