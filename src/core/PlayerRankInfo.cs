namespace core
{
    /// <summary>
    /// A player as a ranking, an opponent list or a fight record shows him.
    /// </summary>
    public class PlayerRankInfo
    {
        public class data
        {
            public long cid;
            public int serverId;
            public string name;
            public int icon;
            public int borderId;
            public int fightPower;
            public int teamLevel;
            public int vipLevel;
            public string guildName;
            public long score;
            public int rank;
            public int winTimes;
            public int lossTimes;
            public int drawTimes;
            public bool isFightToday;
            public int lastFightResult;
        }
    }
}
