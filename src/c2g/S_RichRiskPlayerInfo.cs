using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/67: the barrier arena's player info.
    /// </summary>
    public class S_RichRiskPlayerInfo
    {
        public class data
        {
            public RichRiskResult rslt;
            public int curNodeId;
            public List<int> boxStates = new List<int>();
        }
    }
}
