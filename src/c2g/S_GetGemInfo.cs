using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 22/2, the answer to make_C1602_GetGemInfo.
    /// </summary>
    public class S_GetGemInfo
    {
        public class data
        {
            public List<core.Gem.data> gems = new List<core.Gem.data>();
        }
    }
}
