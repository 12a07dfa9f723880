namespace core
{
    /// <summary>
    /// The activity tower: its title and begin time (seconds).
    /// </summary>
    public class ActivityTowerInfo
    {
        public class data
        {
            public string title = string.Empty;
            public int beginTime;
        }
    }
}
