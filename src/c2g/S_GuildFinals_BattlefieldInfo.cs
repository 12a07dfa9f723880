using core.ProtoEnum;

namespace c2g
{
    /// <summary>
    /// Reply 10/81: a guild war finals battlefield.
    /// </summary>
    public class S_GuildFinals_BattlefieldInfo
    {
        public class data
        {
            public GeneralErrorResult res;
            public core.GuildBattle.data attackGuild;
            public core.GuildBattle.data defendGuild;
        }
    }
}
