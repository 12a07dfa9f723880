/*
 * Holds the answer as a result code plus the map's node list.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/66, the answer to make_C1742_GetRichRiskMap.
    /// </summary>
    public class S_GetRichRiskMap
    {
        public class data
        {
            public RichRiskResult rslt;
            /// <summary>
            /// This list starts out empty rather than null, unlike rslt's enum default.
            /// </summary>
            public List<core.RichRiskNode.data> nodes = new List<core.RichRiskNode.data>();
        }
    }
}
