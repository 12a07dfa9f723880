namespace c2g
{
    /// <summary>
    /// Reply 24/2, the answer to make_C1802_GuardianLevelUp: the guardian and its levels before and
    /// after.
    /// </summary>
    public class S_GuardianLevelUp
    {
        public class data
        {
            public long sid;
            public int preLevel;
            public int level;
        }
    }
}
