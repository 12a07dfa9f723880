using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/7, the answer to make_C1707_GetGloryArenaRankRewards.
    /// </summary>
    public class S_GetGloryArenaRankRewards
    {
        public class data
        {
            public WorldServerResult result;
            public int totalRankRewards;
        }
    }
}
