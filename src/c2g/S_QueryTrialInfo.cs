/*
 * Holds the weekly and three daily hero ref ids, the same set S_QueryWorldBossInfo carries, and
 * the exp and gold remaining counts.
 */
namespace c2g
{
    /// <summary>
    /// Reply 5/80, the answer to make_C0550_QueryTrialInfo.
    /// </summary>
    public class S_QueryTrialInfo
    {
        public class data
        {
            public int weeklyHeroRefId;
            public int dailyHeroRefId_1;
            public int dailyHeroRefId_2;
            public int dailyHeroRefId_3;
            public int expRemainTimes;
            public int goldRemainTimes;
        }
    }
}
