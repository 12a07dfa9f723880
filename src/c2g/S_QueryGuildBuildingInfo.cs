namespace c2g
{
    /// <summary>
    /// Reply 16/48: the guild's PvP and PvE buildings (RefGuildBuildingLevel ids).
    /// </summary>
    public class S_QueryGuildBuildingInfo
    {
        public class data
        {
            public int pvpBuildingId;
            public int pveBuildingId;
        }
    }
}
