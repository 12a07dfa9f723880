using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/69, the answer to make_C1745_RichRiskCommitFight.
    /// </summary>
    public class S_RichRiskCommitFight
    {
        public class data
        {
            public RichRiskResult rslt;
            public int score;
        }
    }
}
