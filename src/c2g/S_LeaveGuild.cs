using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 16/17, the answer to make_C1011_LeaveGuild.
    /// </summary>
    public class S_LeaveGuild
    {
        public class data
        {
            public GeneralErrorResult result;
            public int surplusTime;
        }
    }
}
