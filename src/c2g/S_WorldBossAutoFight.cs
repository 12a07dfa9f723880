using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 7/22, the answer to make_C0716_WorldBossAutoFight.
    /// </summary>
    public class S_WorldBossAutoFight
    {
        public class data
        {
            public GeneralErrorResult ret;
            public bool autoFight;
        }
    }
}
