namespace core
{
    /// <summary>
    /// A match of the guild war finals: its GuildMatchType, the attacking and defending guilds and
    /// the winner (guild sids).
    /// </summary>
    public class GuildFinalMatch
    {
        public class data
        {
            public int matchType;
            public long attackGuild;
            public long defendGuild;
            public long winner;
        }
    }
}
