namespace c2a
{
    /// <summary>
    /// Reply 241/112, the answer to make_Af170_UserRegistration.
    /// </summary>
    public class R_UserRegistration
    {
        public class data
        {
            public RegUserResult result;
        }
    }
}
