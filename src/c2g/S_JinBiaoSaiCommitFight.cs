using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 21/8, the answer to make_C1508_JinBiaoSaiCommitFight.
    /// </summary>
    public class S_JinBiaoSaiCommitFight
    {
        public class data
        {
            public GeneralErrorResult result;
            public int gcScore;
        }
    }
}
