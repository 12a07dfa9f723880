namespace c2g
{
    /// <summary>
    /// Reply 25/5, the answer to make_C1905_SearchLevel_PlayerInfo.
    /// </summary>
    public class S_SearchLevel_PlayerInfo
    {
        public class data
        {
            public int curEnergy;
        }
    }
}
