using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 6/115, the answer to make_C0673_CommitTJArenaFightResult.
    /// </summary>
    public class S_CommitTJArenaFightResult
    {
        public class data
        {
            public GeneralErrorResult ret;
            public int gold;
            public int gcScore;
        }
    }
}
