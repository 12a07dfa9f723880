namespace c2g
{
    /// <summary>
    /// Reply 1/6, the answer to make_C0106_SendLoginMessage.
    /// </summary>
    public class S_SendLoginMessage
    {
        public class data
        {
            public string version = string.Empty;
        }
    }
}
