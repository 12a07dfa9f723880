namespace c2g
{
    /// <summary>
    /// Reply 12/53: the recharge lottery's draw counts changed.
    /// </summary>
    public class S_UpdateRechargeLottery
    {
        public class data
        {
            public core.RLActivityInfo.data info;
        }
    }
}
