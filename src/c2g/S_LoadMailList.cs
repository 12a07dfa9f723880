using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 2/60, the answer to make_C023c_LoadMailList.
    /// </summary>
    public class S_LoadMailList
    {
        public class data
        {
            public List<core.MailInfo.data> mails = new List<core.MailInfo.data>();
        }
    }
}
