namespace c2g
{
    /// <summary>
    /// Reply 1/2, the answer to make_C0102_DynamicKey.
    /// </summary>
    public class S_DynamicKey
    {
        public class data
        {
            public bool success;
        }
    }
}
