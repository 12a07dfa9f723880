namespace c2g
{
    /// <summary>
    /// Reply 12/208, the answer to make_C0cd0_QueryTowerInfo.
    /// </summary>
    public class S_QueryTowerInfo
    {
        public class data
        {
            public core.ActivityTowerInfo.data info;
            public core.ActivityTowerProgress.data progress;
        }
    }
}
