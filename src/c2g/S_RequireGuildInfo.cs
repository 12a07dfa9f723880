namespace c2g
{
    /// <summary>
    /// Reply 16/19, the answer to make_C1013_RequireGuildInfo.
    /// </summary>
    public class S_RequireGuildInfo
    {
        public class data
        {
            public int surplusTime;
            public core.GuildBrief.data guild;
            public core.GuildMember.data self;
        }
    }
}
