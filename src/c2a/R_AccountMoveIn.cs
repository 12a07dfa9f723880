using core.ProtoEnum;

namespace c2a
{
    /// <summary>
    /// Reply 241/82, the answer to make_Af152_AccountMoveIn.
    /// </summary>
    public class R_AccountMoveIn
    {
        public class data
        {
            public GeneralErrorResult ret;
        }
    }
}
