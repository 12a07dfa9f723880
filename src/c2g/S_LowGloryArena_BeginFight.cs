namespace c2g
{
    /// <summary>
    /// Reply 25/34, the answer to make_C1922_LowGloryArena_BeginFight: the fields of S_BeginGloryArenaFight.
    /// </summary>
    public class S_LowGloryArena_BeginFight
    {
        public class data : S_BeginGloryArenaFight.data
        {
        }
    }
}
