namespace c2g
{
    /// <summary>
    /// Reply 25/35, the answer to make_C1923_LowGloryArena_SaveFightReview: the fields of S_SaveGloryArenaFightReview.
    /// </summary>
    public class S_LowGloryArena_SaveFightReview
    {
        public class data : S_SaveGloryArenaFightReview.data
        {
        }
    }
}
