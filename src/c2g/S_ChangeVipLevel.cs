namespace c2g
{
    /// <summary>
    /// Reply 2/6: the VIP level changed.
    /// </summary>
    public class S_ChangeVipLevel
    {
        public class data
        {
            public int vipLevel;
            public int vipExp;
        }
    }
}
