namespace c2g
{
    /// <summary>
    /// Reply 2/4: the team level or experience changed.
    /// </summary>
    public class S_UpdateLevelExp
    {
        public class data
        {
            public int teamLevel;
            public int exp;
        }
    }
}
