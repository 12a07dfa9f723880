using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 2/73, the answer to make_C0249_LoadAchieveList.
    /// </summary>
    public class S_LoadAchieveList
    {
        public class data
        {
            public List<core.TaskInfo.data> achieves = new List<core.TaskInfo.data>();
        }
    }
}
