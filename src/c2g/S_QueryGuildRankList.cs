namespace c2g
{
    /// <summary>
    /// Reply 16/59, the answer to make_C103b_QueryGuildRankList (the guild list is left out: its caller reads it as the client class Guild).
    /// </summary>
    public class S_QueryGuildRankList
    {
        public class data
        {
        }
    }
}
