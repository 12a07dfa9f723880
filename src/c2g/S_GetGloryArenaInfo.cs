using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/1, the answer to make_C1701_GetGloryArenaInfo.
    /// </summary>
    public class S_GetGloryArenaInfo
    {
        public class data
        {
            public GloryArenaStatus status;
            public int arenaType;
            public int investtime;
            public int switchtime;
        }
    }
}
