using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 13/16, the answer to make_C0d10_QueryShopMarket.
    /// </summary>
    public class S_QueryShopMarket
    {
        public class data
        {
            public List<int> redTagShops = new List<int>();
            public bool newGift;
        }
    }
}
