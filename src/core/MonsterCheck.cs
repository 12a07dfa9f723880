/*
 * Records one monster for a FightCheck: level, current and max HP, battle time, attack and hit
 * counts, and whether it died.
 */
namespace core
{
    /// <summary>
    /// One monster in a FightCheck.
    /// </summary>
    public class MonsterCheck
    {
        public class data
        {
            public int refId;
            public int level;
            public int curHp;
            public int maxHp;
            public int battleTime;
            public int attackCount;
            public int beAttackedCount;
            public int hpReducedCount;
            public bool isDead;
        }
    }
}
