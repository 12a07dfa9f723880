using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/32, the answer to make_C2020_MineCave_BuyDigger.
    /// </summary>
    public class S_MineCave_BuyDigger
    {
        public class data
        {
            public GeneralErrorResult result;
            public int buyTimes;
            public int digNum;
        }
    }
}
