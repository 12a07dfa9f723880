namespace c2g
{
    /// <summary>
    /// Reply 6/32 (E2C_ArenaS2c): another player's arena team.
    /// </summary>
    public class S_QueryArenaTeamInfo
    {
        public class data
        {
            public bool success;
        }
    }
}
