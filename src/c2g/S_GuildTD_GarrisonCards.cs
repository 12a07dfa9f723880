namespace c2g
{
    /// <summary>
    /// Reply 18/29, the answer to make_C121d_GuildTD_GarrisonCards.
    /// </summary>
    public class S_GuildTD_GarrisonCards
    {
        public class data
        {
            public core.TDMine.data garrison;
        }
    }
}
