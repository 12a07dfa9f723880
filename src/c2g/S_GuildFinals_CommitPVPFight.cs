/*
 * Answers a committed guild finals fight with a result code, an integer result, prize items, a
 * kill count and two scores.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 10/86, the answer to make_C0a56_GuildFinals_CommitPVPFight.
    /// </summary>
    public class S_GuildFinals_CommitPVPFight
    {
        public class data
        {
            public GeneralErrorResult ret;
            public int result;
            public List<core.PrizeItem.data> prize = new List<core.PrizeItem.data>();
            public int killCount;
            /// <summary>
            /// The two scores give the change: 120 before and 150 now is a gain of 30.
            /// </summary>
            public int preScore;
            public int nowScore;
        }
    }
}
