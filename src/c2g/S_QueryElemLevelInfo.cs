using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 5/96, the answer to make_C0560_QueryElemLevelInfo: the element levels open today
    /// (ElementType), the element of the running activity and the tries left.
    /// </summary>
    public class S_QueryElemLevelInfo
    {
        public class ActivityInfo
        {
            public int type;
        }

        public class data
        {
            public List<int> elements = new List<int>();
            public ActivityInfo activityInfo;
            public int leftCount;
        }
    }
}
