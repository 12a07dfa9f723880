namespace c2g
{
    /// <summary>
    /// Reply 4/18, the answer to make_C0412_QuerySpecialMoneyRefreshInfo.
    /// </summary>
    public class S_QuerySpecialMoneyRefreshInfo
    {
        public class data
        {
            public int type;
            public int buyTimes;
            public int nextRefreshSeconds;
        }
    }
}
