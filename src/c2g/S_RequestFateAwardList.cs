using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/173, the answer to make_C0cad_RequestFateAwardList: the awards the fate draw offers
    /// with the hero picked.
    /// </summary>
    public class S_RequestFateAwardList
    {
        public class data
        {
            public long cardSid;
            public List<core.FightPrize.data> prize = new List<core.FightPrize.data>();
        }
    }
}
