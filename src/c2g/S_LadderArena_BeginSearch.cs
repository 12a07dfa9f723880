/*
 * Answers a search with a result code, the fight ID, and the opponent and fight records, both null
 * until set.
 */
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 11/181, the answer to make_C0bb5_LadderArena_BeginSearch.
    /// </summary>
    public class S_LadderArena_BeginSearch
    {
        public class data
        {
            public GeneralErrorResult ret;
            public long fightID;
            public core.LadderPlayer.data opponentInfo;
            public core.LadderFightInfo.data fightInfo;
        }
    }
}
