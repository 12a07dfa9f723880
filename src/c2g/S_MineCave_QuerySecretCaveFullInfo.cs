using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/24: the secret cave in full.
    /// </summary>
    public class S_MineCave_QuerySecretCaveFullInfo
    {
        public class data
        {
            public GeneralErrorResult result;
        }
    }
}
