using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 12/151, the answer to make_C0c97_SubmitTreasureHunt.
    /// </summary>
    public class S_SubmitTreasureHunt
    {
        public class data
        {
            public GeneralErrorResult ret;
            public int freeNum;
        }
    }
}
