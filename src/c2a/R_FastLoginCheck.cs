namespace c2a
{
    /// <summary>
    /// Reply 241/97, the answer to make_Af161_FastLoginCheck.
    /// </summary>
    public class R_FastLoginCheck
    {
        public class data
        {
            public bool success;
            public string token;
        }
    }
}
