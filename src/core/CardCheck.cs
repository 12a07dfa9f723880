/*
 * Records one card's stats for a FightCheck: level, base attack, defence and HP, the rating
 * levels, four skill levels and the in-game attack and HP.
 */
namespace core
{
    /// <summary>
    /// One card in a FightCheck.
    /// </summary>
    public class CardCheck
    {
        public class data
        {
            public int refId;
            public long sId;
            public int level;
            public int attack;
            public int defence;
            public int maxHP;
            /// <summary>
            /// critDmg, finalDmg and finalDef are floats, while every other stat here is an int.
            /// </summary>
            public float critDmg;
            public int critLv;
            public int tenaLv;
            public int dodgeLv;
            public int hitLv;
            public int parryLv;
            public int peneLv;
            public float finalDmg;
            public float finalDef;
            public int skillLv1;
            public int skillLv2;
            public int skillLv3;
            public int skillLv4;
            /// <summary>
            /// These sit beside attack and maxHP as separate values, so the base and in-game
            /// figures are kept apart.
            /// </summary>
            public int attackInGame;
            public int maxHPInGame;
            public int activitySkillCount;
            public int allRage;
        }
    }
}
