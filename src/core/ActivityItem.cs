namespace core
{
    /// <summary>
    /// An activity in the activity list (12/15): its ActivityType, IconShowType, title, begin and
    /// end time (seconds) and the rewards ready to fetch.
    /// </summary>
    public class ActivityItem
    {
        public class data
        {
            public int type;
            public int iconShowType;
            public string title = string.Empty;
            public int beginTime;
            public int endTime;
            public int canGetNum;
        }
    }
}
