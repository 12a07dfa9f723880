namespace c2g
{
    /// <summary>
    /// The arena's replies (major 6). No caller sends the team query or names its minor; 32 is free.
    /// </summary>
    public static class E2C_ArenaS2c
    {
        public const int MsgId = 6;

        public enum SubId
        {
            QueryArenaTeamInfo = 32
        }
    }
}
