/*
 * Reports a round's outcome with before and after pairs for score, rank and progress, plus season
 * wins and win rate.
 */
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 11/183, the answer to make_C0bb7_LadderArena_CommitRoundResult.
    /// </summary>
    public class S_LadderArena_CommitRoundResult
    {
        public class data
        {
            public GeneralErrorResult ret;
            public int fightResult;
            /// <summary>
            /// Each pair gives a change by subtraction: scoreBefore 1000 and scoreNow 1025 is a
            /// gain of 25.
            /// </summary>
            public int scoreBefore;
            public int scoreNow;
            public int rankBefore;
            public int rankNow;
            public int progressBefore;
            public int progressNow;
            public int seasonWin;
            public int winRate;
        }
    }
}
