namespace c2g
{
    /// <summary>
    /// Reply 25/33, the answer to make_C1921_LowGloryArena_GetPlayerInfo: the fields of S_GetGloryArenaPlayerInfo.
    /// </summary>
    public class S_LowGloryArena_GetPlayerInfo
    {
        public class data : S_GetGloryArenaPlayerInfo.data
        {
        }
    }
}
