using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 6/48, the answer to make_C0630_BeginArenaFight.
    /// </summary>
    public class S_BeginArenaFight
    {
        public class data
        {
            public GeneralErrorResult res;
            public long fightId;
            public long defenderCid;
        }
    }
}
