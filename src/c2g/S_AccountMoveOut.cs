using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 2/46: the account move-out code.
    /// </summary>
    public class S_AccountMoveOut
    {
        public class data
        {
            public GeneralErrorResult ret;
            public string pwd;
            public long remain;
        }
    }
}
