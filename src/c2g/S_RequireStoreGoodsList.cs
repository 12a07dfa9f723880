using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 13/1, the answer to make_C0d01_RequireStoreGoodsList: the crystal goods on sale (the
    /// recharge products) and whether the player has never bought crystal.
    /// </summary>
    public class S_RequireStoreGoodsList
    {
        public class data
        {
            public bool isFirstBuy;
            public List<core.RechargeData.data> goods = new List<core.RechargeData.data>();
        }
    }
}
