namespace c2a
{
    /// <summary>
    /// Reply 241/80, the answer to make_Af150_Login.
    /// </summary>
    public class R_Login
    {
        public class data
        {
            public LoginResult result;
            public long uid;
            public string sessionCode;
            public int status;
        }
    }
}
