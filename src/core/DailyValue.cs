namespace core
{
    /// <summary>
    /// A daily value (DailyRefresh_ValueType) and its count today.
    /// </summary>
    public class DailyValue
    {
        public class data
        {
            public int type;
            public int value;
        }
    }
}
