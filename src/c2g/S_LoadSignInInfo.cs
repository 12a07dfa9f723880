namespace c2g
{
    /// <summary>
    /// Reply 2/112, the answer to make_C0270_LoadSignInInfo.
    /// </summary>
    public class S_LoadSignInInfo
    {
        public class data
        {
            public bool signedToday;
            public int signInCount;
        }
    }
}
