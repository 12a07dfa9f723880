namespace c2g
{
    /// <summary>
    /// Reply 1/145, the answer to make_C0191_KaKaoCheckLogout.
    /// </summary>
    public class S_KaKaoCheckLogout
    {
        public class data
        {
            public bool success;
            public bool isLogout;
        }
    }
}
