namespace core
{
    /// <summary>
    /// A mail: whether it is read.
    /// </summary>
    public class MailInfo
    {
        public class data
        {
            public bool read;
        }
    }
}
