namespace core
{
    /// <summary>
    /// A monster of a guild dungeon level: its id, the refresh it came with and its health.
    /// </summary>
    public class GuildLevelMob
    {
        public class data
        {
            public int mobId;
            public int refreshId;
            public int curHp;
            public int maxHp;
        }
    }
}
