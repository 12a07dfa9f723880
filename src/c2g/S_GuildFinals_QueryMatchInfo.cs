using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 10/80: the guild war finals bracket.
    /// </summary>
    public class S_GuildFinals_QueryMatchInfo
    {
        public class data
        {
            public GeneralErrorResult res;
        }
    }
}
