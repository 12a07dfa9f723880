using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/5, the answer to make_C1705_GloryArenaInvest.
    /// </summary>
    public class S_GloryArenaInvest
    {
        public class data
        {
            public WorldServerResult result;
            public int prize;
        }
    }
}
