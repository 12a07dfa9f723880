namespace c2g
{
    /// <summary>
    /// Reply 2/39, the answer to make_C0227_BuyVipPrivateGift.
    /// </summary>
    public class S_BuyVipPrivateGift
    {
        public class data
        {
            public bool success;
            public int vipLevel;
        }
    }
}
