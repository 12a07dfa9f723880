using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/3: hallow nodes were upgraded.
    /// </summary>
    public class S_HallowNodeUpgrade
    {
        public class data
        {
            public GeneralErrorResult result;
            public List<int> nodeIds = new List<int>();
        }
    }
}
