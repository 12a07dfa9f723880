/*
 * Read by WorldBossMgr, which copies every field into a new WorldBossInfo.
 */
namespace c2g
{
    /// <summary>
    /// Reply 7/20, the answer to make_C0714_QueryWorldBossInfo.
    /// </summary>
    public class S_QueryWorldBossInfo
    {
        public class data
        {
            /// <summary>
            /// WorldBossMgr adds both to the server time when the reply is handled, so they are
            /// offsets, not clock times.
            /// </summary>
            public int beginSeconds;
            public int endSeconds;
            public int bossGrade;
            public bool isBossDead;
            public int weeklyHeroRefId;
            public int dailyHeroRefId_1;
            public int dailyHeroRefId_2;
            public int dailyHeroRefId_3;
        }
    }
}
