namespace c2g
{
    /// <summary>
    /// Reply 11/194, the answer to make_C0bc2_LadderArena_GiveUp: the fields of S_LadderArena_CommitRoundResult.
    /// </summary>
    public class S_LadderArena_GiveUp
    {
        public class data : S_LadderArena_CommitRoundResult.data
        {
        }
    }
}
