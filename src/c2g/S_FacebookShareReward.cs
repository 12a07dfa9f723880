using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 19/4, the answer to make_C1304_FacebookShareReward.
    /// </summary>
    public class S_FacebookShareReward
    {
        public class data
        {
            public GeneralErrorResult result;
        }
    }
}
