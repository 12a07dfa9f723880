using System.Collections.Generic;

namespace core
{
    /// <summary>
    /// A card as the server holds it: sid, config id, level and exp, star, quality, red upgrade
    /// stage and level, skill levels, runes, break-throughs and star language.
    /// </summary>
    public class Card
    {
        public class data
        {
            public long sId;
            public int cardId;
            public int level;
            public int exp;
            public int starLevel;
            public int quality;
            public int redStage;
            public int redLevel;
            public int activeSkillLv;
            public int leaderSkillLv;
            public List<int> passiveSkillLv = new List<int>();
            public List<int> equipRuneId = new List<int>();
            public int breakOrder;
            public List<CardBreak.data> breaks = new List<CardBreak.data>();
            public int starLangLevel;
            public int starLangValue;
            public int maxStarLangLvl;
            public List<int> starLangSkills = new List<int>();
        }
    }
}
