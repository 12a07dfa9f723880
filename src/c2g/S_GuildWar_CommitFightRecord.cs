/*
 * Answers a committed guild war fight record with a result code, an integer result, prize items,
 * and damage, activity and finalTeam values.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 10/62, the answer to make_C0a3e_GuildWar_CommitFightRecord.
    /// </summary>
    public class S_GuildWar_CommitFightRecord
    {
        public class data
        {
            public GeneralErrorResult ret;
            public int result;
            public List<core.PrizeItem.data> prize = new List<core.PrizeItem.data>();
            public int damage;
            public int activity;
            public int finalTeam;
        }
    }
}
