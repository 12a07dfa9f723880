/*
 * Carries the answer to a glory arena fight start: a world server result, the fight id and the
 * defender's ids.
 */
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/11, the answer to make_C170b_BeginGloryArenaFight.
    /// </summary>
    public class S_BeginGloryArenaFight
    {
        public class data
        {
            /// <summary>
            /// Typed WorldServerResult, where the arena and sky arena start replies use
            /// GeneralErrorResult.
            /// </summary>
            public WorldServerResult result;
            public long fightId;
            public int defenderSid;
            public long defenderCid;
        }
    }
}
