using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 18/25, the answer to make_C1219_GuildTD_Help_AskMineInfo.
    /// </summary>
    public class S_GuildTD_Help_AskMineInfo
    {
        public class data
        {
            public GeneralErrorResult result;
            public core.TDMine.data mine;
        }
    }
}
