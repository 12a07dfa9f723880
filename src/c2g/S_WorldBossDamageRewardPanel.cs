using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 22/33, the answer to make_C1621_WorldBossDamageRewardPanel.
    /// </summary>
    public class S_WorldBossDamageRewardPanel
    {
        public class data
        {
            public List<int> states = new List<int>();
        }
    }
}
