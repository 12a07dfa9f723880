namespace c2g
{
    /// <summary>
    /// Reply 4/2: a daily value changed.
    /// </summary>
    public class S_RefreshDailyValue
    {
        public class data
        {
            public core.DailyValue.data value;
        }
    }
}
