namespace core
{
    /// <summary>
    /// A guild as its home page and the guild ranking show it: sid, name, icon, description, rank,
    /// donations, level (RefGuildLevel id) and member count.
    /// </summary>
    public class GuildBrief
    {
        public class data
        {
            public long sid;
            public string name = string.Empty;
            public int icon;
            public string desc = string.Empty;
            public int rank;
            public int historyDonate;
            public int level;
            public int memberCount;
        }
    }
}
