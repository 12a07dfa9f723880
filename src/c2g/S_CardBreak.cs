using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/55: a break skill was learnt.
    /// </summary>
    public class S_CardBreak
    {
        public class data
        {
            public GeneralErrorResult res;
            public core.CardBreak.data cardBreakInfo;
            public int nextBreakOrder;
        }
    }
}
