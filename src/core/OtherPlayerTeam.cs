using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// Another player's team as a query shows it (its cards and guardian are left out: no caller names their types).
    /// </summary>
    public class OtherPlayerTeam
    {
        public class data
        {
            public long cid;
            public int serverId;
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
        }
    }
}
