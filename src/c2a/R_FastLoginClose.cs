namespace c2a
{
    /// <summary>
    /// Reply 241/99, the answer to make_Af163_FastLoginClose.
    /// </summary>
    public class R_FastLoginClose
    {
        public class data
        {
            public bool success;
            public string token;
        }
    }
}
