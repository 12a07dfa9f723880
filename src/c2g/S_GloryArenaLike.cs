using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/4, the answer to make_C1704_GloryArenaLike.
    /// </summary>
    public class S_GloryArenaLike
    {
        public class data
        {
            public WorldServerResult result;
            public int prize;
        }
    }
}
