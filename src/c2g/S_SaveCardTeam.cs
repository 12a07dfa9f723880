namespace c2g
{
    /// <summary>
    /// Reply 3/9, the answer to make_C0309_SaveCardTeam.
    /// </summary>
    public class S_SaveCardTeam
    {
        public class data
        {
            public bool success;
            public TeamType type;
        }
    }
}
