namespace c2a
{
    /// <summary>
    /// Reply 241/81: the account server ends the session.
    /// </summary>
    public class R_Kickout
    {
        public class data
        {
            public KickOutType ko;
        }
    }
}
