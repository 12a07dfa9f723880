/*
 * Gives the hallow nodes plus skills, kept as two separate integer lists, skillIds and
 * skillLevels, all starting empty.
 */
using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 32/1, the answer to make_C2001_HallowProgressList.
    /// </summary>
    public class S_HallowProgressList
    {
        public class data
        {
            public List<core.HallowNode.data> nodes = new List<core.HallowNode.data>();
            public List<int> skillIds = new List<int>();
            public List<int> skillLevels = new List<int>();
        }
    }
}
