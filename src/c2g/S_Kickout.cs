namespace c2g
{
    /// <summary>
    /// Reply 1/81: the game server ends the session.
    /// </summary>
    public class S_Kickout
    {
        public class data
        {
            public c2a.KickOutType ko;
        }
    }
}
