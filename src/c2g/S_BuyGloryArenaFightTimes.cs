using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/10, the answer to make_C170a_BuyGloryArenaFightTimes.
    /// </summary>
    public class S_BuyGloryArenaFightTimes
    {
        public class data
        {
            public WorldServerResult result;
            public int count;
            public int buyTimes;
        }
    }
}
