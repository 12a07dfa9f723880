using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 3/50, the answer to make_C0332_HireMercenary.
    /// </summary>
    public class S_HireMercenary
    {
        public class data
        {
            public GeneralErrorResult ret;
        }
    }
}
