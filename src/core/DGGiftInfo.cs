namespace core
{
    /// <summary>
    /// A dream gift pack on sale: its activity id, recharge product, GiftLabel, GiftType, whether
    /// it is recommended and the seconds until it goes on and off sale.
    /// </summary>
    public class DGGiftInfo
    {
        public class data
        {
            public int aId;
            public RechargeData.data rechargeData;
            public int giftLabel;
            public int giftType;
            public bool isRecommend;
            public int onSaleRemain;
            public int offSaleRemain;
        }
    }
}
