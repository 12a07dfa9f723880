using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 4/1, the answer to make_C0401_AllRefreshDailyValue.
    /// </summary>
    public class S_AllRefreshDailyValue
    {
        public class data
        {
            public List<core.DailyValue.data> values = new List<core.DailyValue.data>();
        }
    }
}
