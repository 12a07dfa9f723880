using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 33/7, the answer to make_C2107_Balance_CommitFight.
    /// </summary>
    public class S_Balance_CommitFight
    {
        public class data
        {
            public FightResult fightResult;
            public int coin;
            public int score;
            public int type;
        }
    }
}
