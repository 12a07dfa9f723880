using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 13/1, the answer to make_C0d01_RequireStoreGoodsList: the crystal goods on sale and
    /// whether the player has never bought crystal. No field of a goods entry is read yet.
    /// </summary>
    public class S_RequireStoreGoodsList
    {
        public class Goods
        {
        }

        public class data
        {
            public bool isFirstBuy;
            public List<Goods> goods = new List<Goods>();
        }
    }
}
