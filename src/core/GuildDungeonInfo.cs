namespace core
{
    /// <summary>
    /// A guild dungeon in the dungeon list (16/64).
    /// </summary>
    public class GuildDungeonInfo
    {
        public class data
        {
            public int refId;
        }
    }
}
