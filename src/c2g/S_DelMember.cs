namespace c2g
{
    /// <summary>
    /// Reply 16/23: a member left the guild.
    /// </summary>
    public class S_DelMember
    {
        public class data
        {
            public long cid;
        }
    }
}
