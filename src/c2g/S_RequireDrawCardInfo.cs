namespace c2g
{
    /// <summary>
    /// Reply 3/33, the answer to make_C0321_RequireDrawCardInfo.
    /// </summary>
    public class S_RequireDrawCardInfo
    {
        public class data
        {
            public int rareFreeTimes;
            public int elementFreeTimes;
            public int magicRebate;
        }
    }
}
