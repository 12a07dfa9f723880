namespace c2g
{
    /// <summary>
    /// Reply 14/1, the answer to make_C0e01_BuyCheerNo.
    /// </summary>
    public class S_BuyCheerNo
    {
        public class data
        {
            public bool success;
            public int cheerNo;
        }
    }
}
