using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 2/70, the answer to make_C0246_LoadTaskList.
    /// </summary>
    public class S_LoadTaskList
    {
        public class data
        {
            public List<core.TaskInfo.data> tasks = new List<core.TaskInfo.data>();
        }
    }
}
