namespace c2g
{
    /// <summary>
    /// Reply 1/144, the answer to make_C0190_KaKaoLogout.
    /// </summary>
    public class S_KaKaoLogout
    {
        public class data
        {
            public bool success;
            public int type;
        }
    }
}
