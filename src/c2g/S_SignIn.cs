using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 2/113, the answer to make_C0271_SignIn.
    /// </summary>
    public class S_SignIn
    {
        public class data
        {
            public GeneralErrorResult ret;
            public int signInCount;
        }
    }
}
