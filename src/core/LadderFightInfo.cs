using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// A ladder opponent's fight setup: his teams, cards, equipment, camps, guild PvP building
    /// level, guardian and hallow skills.
    /// </summary>
    public class LadderFightInfo
    {
        public class data
        {
            public List<LadderTeam.data> teamList = new List<LadderTeam.data>();
            public List<Card.data> cardList = new List<Card.data>();
            public List<Equip.data> equipList = new List<Equip.data>();
            public List<int> campList = new List<int>();
            public int guildPVPLv;
            public GuardianInfo.Data guardianInfo;
            public List<HallowSkill.data> nodes = new List<HallowSkill.data>();
        }
    }
}
