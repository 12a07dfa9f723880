using core.ProtoEnum;

namespace c2a
{
    /// <summary>
    /// Reply 241/83, the answer to make_Af153_AccountRemove.
    /// </summary>
    public class R_AccountRemove
    {
        public class data
        {
            public GeneralErrorResult ret;
        }
    }
}
