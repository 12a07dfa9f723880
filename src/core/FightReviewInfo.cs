namespace core
{
    /// <summary>
    /// A fight's review: both sides and the damage each card did (data); summary is one entry of a review list.
    /// </summary>
    public class FightReviewInfo
    {
        public class data
        {
            public int refId;
            public int result;
            public factionSideInfo challenger;
            public factionSideInfo defender;
            public SimpleFightReview.data damageInfo;
        }

        public class factionSideInfo
        {
            public long cid;
            public string name;
            public int score;
            public int icon;
            public int teamLevel;
            public int vipLv;
            public string guildName;
            public int serverId;
            public int power;
        }

        public class summary
        {
            public long fightId;
            public int fightType;
            public int result;
            public long saveTime;
            public int scoreDelta;
            public int platinumDelta;
            public PlayerRankInfo.data sideInfo;
        }
    }
}
