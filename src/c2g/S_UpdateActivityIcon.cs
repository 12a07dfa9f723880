namespace c2g
{
    /// <summary>
    /// Reply 12/17: an activity icon changed.
    /// </summary>
    public class S_UpdateActivityIcon
    {
        public class data
        {
            public int activity;
            public int iconShowType;
        }
    }
}
