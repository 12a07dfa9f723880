namespace c2g
{
    /// <summary>
    /// Reply 16/21: a guild member changed.
    /// </summary>
    public class S_RefreshMemberInfo
    {
        public class data
        {
            public core.GuildMember.data member;
        }
    }
}
