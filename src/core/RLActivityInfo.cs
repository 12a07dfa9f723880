namespace core
{
    /// <summary>
    /// The recharge lottery activity (12/51): its title and time (seconds), the recharge that
    /// earns a draw, and the draws left, used today and allowed a day.
    /// </summary>
    public class RLActivityInfo
    {
        public class data
        {
            public string title = string.Empty;
            public int beginTime;
            public int endTime;
            public int needRecharge;
            public int lotteryRemain;
            public int lotteryUsed;
            public int lotteryMax;
        }
    }
}
