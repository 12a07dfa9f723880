/*
 * Describes another player's profile and team together: identity and head fields, power and level,
 * score, the hallow skills, the cards and a guardian.
 */
using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// Another player's team as a query shows it.
    /// </summary>
    public class OtherPlayerTeam
    {
        public class data
        {
            public long cid;
            public int serverId;
            /// <summary>
            /// name and guildName have no default, unlike the string fields of some other replies.
            /// </summary>
            public string name;
            public int icon;
            public int borderId;
            public int fightPower;
            public int teamLevel;
            public int vipLevel;
            public string guildName;
            public long score;
            public int teamType;
            public int pvpBuildingId;
            public List<int> hallowSkillIds = new List<int>();
            public List<int> hallowSkillLevels = new List<int>();
            public List<Card.data> cards = new List<Card.data>();
            /// <summary>
            /// Unlike the lists, guardian has no default and stays null until set.
            /// </summary>
            public GuardianInfo.Data guardian;
        }
    }
}
