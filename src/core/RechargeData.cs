namespace core
{
    /// <summary>
    /// A recharge product: its id, activity, the gift it pops up, title and icon, the buying limit
    /// and count, price, description and the month card's days and daily crystals.
    /// </summary>
    public class RechargeData
    {
        public class data
        {
            public int ID;
            public int activity;
            public int popupGiftID;
            public string title = string.Empty;
            public int rechargeIcon;
            public int quota;
            public int buyedCount;
            public int price;
            public string activitieContent = string.Empty;
            public int monthCardRemainDay;
            public int dailyCrystals;
        }
    }
}
