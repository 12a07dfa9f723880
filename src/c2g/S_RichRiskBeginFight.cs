using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/68, the answer to make_C1744_RichRiskBeginFight.
    /// </summary>
    public class S_RichRiskBeginFight
    {
        public class data
        {
            public RichRiskResult rslt;
        }
    }
}
