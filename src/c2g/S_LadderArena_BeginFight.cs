using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 11/182, the answer to make_C0bb6_LadderArena_BeginFight.
    /// </summary>
    public class S_LadderArena_BeginFight
    {
        public class data
        {
            public GeneralErrorResult ret;
            public long fightID;
        }
    }
}
