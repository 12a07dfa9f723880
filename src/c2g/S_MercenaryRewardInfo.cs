namespace c2g
{
    /// <summary>
    /// Reply 17/52: the hire rewards waiting.
    /// </summary>
    public class S_MercenaryRewardInfo
    {
        public class data
        {
            public int count;
        }
    }
}
