/*
 * Answers a saved glory arena fight with a WorldServerResult and the resulting score, rank, prize
 * and arena score.
 */
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 23/12, the answer to make_C170c_SaveGloryArenaFightReview.
    /// </summary>
    public class S_SaveGloryArenaFightReview
    {
        public class data
        {
            public WorldServerResult result;
            public int gcScore;
            public int rank;
            public int prize;
            public int arenaScore;
        }
    }
}
