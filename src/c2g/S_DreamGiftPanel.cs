using System.Collections.Generic;

namespace c2g
{
    /// <summary>
    /// Reply 12/251, the answer to make_C0cfb_DreamGiftPanel.
    /// </summary>
    public class S_DreamGiftPanel
    {
        public class data
        {
            public List<core.DGGiftInfo.data> gifts = new List<core.DGGiftInfo.data>();
        }
    }
}
