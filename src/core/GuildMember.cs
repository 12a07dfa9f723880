namespace core
{
    /// <summary>
    /// A guild member: the player and his guild activity (joinTime is a time stamp).
    /// </summary>
    public class GuildMember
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
            public int job;
            public bool isOnline;
            public int lastOnlineTime;
            public int todayDonate;
            public int recentDonate;
            public int leftDonate;
            public int todayJoinWarCount;
            public long joinTime;
        }
    }
}
