namespace c2g
{
    /// <summary>
    /// Reply 16/19, the answer to make_C1013_RequireGuildInfo (the guild and own-member structs are left out: no caller names their types).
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
