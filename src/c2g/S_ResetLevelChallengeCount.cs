namespace c2g
{
    /// <summary>
    /// Reply 5/3, the answer to make_C0503_ResetLevelChallengeCount.
    /// </summary>
    public class S_ResetLevelChallengeCount
    {
        public class data
        {
            public bool success;
            public int levelId;
        }
    }
}
