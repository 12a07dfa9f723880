using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 11/1, the answer to make_C0b01_GiftExchange.
    /// </summary>
    public class S_GiftExchange
    {
        public class data
        {
            public GeneralErrorResult ret;
        }
    }
}
