namespace c2g
{
    /// <summary>
    /// Reply 10/82, the answer to make_C0a52_GuildFinals_ChallengeInfo.
    /// </summary>
    public class S_GuildFinals_ChallengeInfo
    {
        public class data
        {
            public int pvpCDTime;
            public int winTimes;
            public int pveRemainTime;
        }
    }
}
