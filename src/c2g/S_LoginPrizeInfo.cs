using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 2/119, the answer to make_C0277_LoginPrizeInfo.
    /// </summary>
    public class S_LoginPrizeInfo
    {
        public class data
        {
            public List<core.LoginPrizeInfo.data> prizes = new List<core.LoginPrizeInfo.data>();
        }
    }
}
