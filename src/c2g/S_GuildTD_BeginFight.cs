using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 18/33, the answer to make_C1221_GuildTD_BeginFight.
    /// </summary>
    public class S_GuildTD_BeginFight
    {
        public class data
        {
            public GeneralErrorResult result;
            public long fightID;
            public core.TDMineInfo.tdCardList cardHpList;
        }
    }
}
