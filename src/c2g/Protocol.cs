namespace c2g
{
    /// <summary>
    /// Minor ids by group; the group's major is global Protocol's member of the same name.
    /// </summary>
    public static class Protocol
    {
        /// <summary>
        /// The guild tower defence (18): S1228 sweep and S1229 mine info.
        /// </summary>
        public enum GUILD_TD
        {
            SEARCH_MINE = 40,
            GET_MINE_INFO = 41
        }
    }
}
