using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 11/181, the answer to make_C0bb5_LadderArena_BeginSearch (the opponent and its teams are left out: no caller names their types).
    /// </summary>
    public class S_LadderArena_BeginSearch
    {
        public class data
        {
            public GeneralErrorResult ret;
            public long fightID;
        }
    }
}
