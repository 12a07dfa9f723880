using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/26: the time-limited draw: the activity, the player's score, the seconds to the
    /// next free draw and the rank rewards.
    /// </summary>
    public class S_TimeDivinationInfo
    {
        public class data
        {
            public core.TDCActivityInfo.data info;
            public int score;
            public int freeTryRemain;
            public List<core.RankReward.data> rankRewards = new List<core.RankReward.data>();
        }
    }
}
