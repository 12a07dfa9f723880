using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/57: a break skill was reset.
    /// </summary>
    public class S_CardReBreakComplete
    {
        public class data
        {
            public GeneralErrorResult res;
        }
    }
}
