using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 6/114: a sky arena fight begins.
    /// </summary>
    public class S_BeginTJArenaFight
    {
        public class data
        {
            public GeneralErrorResult ret;
            public long fightId;
            public long defenderCid;
        }
    }
}
