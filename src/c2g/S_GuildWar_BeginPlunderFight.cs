/*
 * Opens a plunder fight with a result code, the fight id, an id, the card hp rows and a team
 * record.
 */
using System.Collections.Generic;
using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 10/50, the answer to make_C0a32_GuildWar_BeginPlunderFight.
    /// </summary>
    public class S_GuildWar_BeginPlunderFight
    {
        public class data
        {
            public GeneralErrorResult ret;
            public long fightId;
            public int id;
            public List<core.TDMineInfo.tdCardInfo> cardHpList = new List<core.TDMineInfo.tdCardInfo>();
            /// <summary>
            /// teamInfo has no default, so it is null until set.
            /// </summary>
            public core.OtherPlayerTeam.data teamInfo;
        }
    }
}
