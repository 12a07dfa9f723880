using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 12/16, the answer to make_C0c10_DoSacrifice.
    /// </summary>
    public class S_DoSacrifice
    {
        public class data
        {
            public GeneralErrorResult ret;
            public int buyTimes;
            public int surplusTimes;
        }
    }
}
