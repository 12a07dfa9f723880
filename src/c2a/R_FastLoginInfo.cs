namespace c2a
{
    /// <summary>
    /// Reply 241/98, the answer to make_Af162_FastLoginInfo.
    /// </summary>
    public class R_FastLoginInfo
    {
        public class data
        {
            public bool isOpen;
        }
    }
}
