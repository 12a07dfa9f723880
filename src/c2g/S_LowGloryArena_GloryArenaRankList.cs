namespace c2g
{
    /// <summary>
    /// Reply 25/32, the answer to make_C1920_LowGloryArena_GetRankList: the fields of S_GloryArenaRankList.
    /// </summary>
    public class S_LowGloryArena_GloryArenaRankList
    {
        public class data : S_GloryArenaRankList.data
        {
        }
    }
}
