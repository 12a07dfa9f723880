namespace c2g
{
    /// <summary>
    /// Reply 1/1, the answer to make_C0101_CheckProtoVersion.
    /// </summary>
    public class S_CheckProtoVersion
    {
        public class data
        {
            public bool success;
        }
    }
}
