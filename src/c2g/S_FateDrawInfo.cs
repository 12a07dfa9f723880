namespace c2g
{
    /// <summary>
    /// Reply 12/176, the answer to make_C0cb0_FateDrawInfo.
    /// </summary>
    public class S_FateDrawInfo
    {
        public class data
        {
            public int remainDrawNum;
        }
    }
}
