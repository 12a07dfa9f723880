using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 32/23: the secret cave in short.
    /// </summary>
    public class S_MineCave_QuerySecretCaveMiniInfo
    {
        public class data
        {
            public GeneralErrorResult result;
            public bool isOpen;
            public int digNum;
            public int maxNum;
            public int canExploreTimes;
        }
    }
}
