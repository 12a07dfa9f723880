namespace c2g
{
    /// <summary>
    /// Reply 16/21: a guild member changed (the member struct is left out: no caller names the type).
    /// </summary>
    public class S_RefreshMemberInfo
    {
        public class data
        {
            public core.GuildMember.data member;
        }
    }
}
