using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/70: the VIP reward activity's welfare gifts, one a VIP level (the level in the last
    /// three digits of the reward id).
    /// </summary>
    public class S_VipWelfareAwards
    {
        public class data
        {
            public List<Award> awards = new List<Award>();
        }

        public class Award
        {
            public int rewardID;
            public List<core.FightPrize.data> prizes = new List<core.FightPrize.data>();
        }
    }
}
