namespace core
{
    /// <summary>
    /// A guild in a guild-war ranking.
    /// </summary>
    public class GuildWarRank
    {
        public class data
        {
            public long sid;
            public string name = string.Empty;
            public int icon;
            public int serverId;
            public int score;
            public int rank;
        }
    }
}
