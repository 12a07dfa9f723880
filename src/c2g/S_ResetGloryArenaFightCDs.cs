using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/14, the answer to make_C170e_ResetGloryArenaFightCDs.
    /// </summary>
    public class S_ResetGloryArenaFightCDs
    {
        public class data
        {
            public WorldServerResult result;
            public int restTimes;
        }
    }
}
