using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 5/1, the answer to make_C0501_LevelProgressList.
    /// </summary>
    public class S_LevelProgressList
    {
        public class data
        {
            public List<core.LevelProgress.data> levels = new List<core.LevelProgress.data>();
        }
    }
}
