namespace c2g
{
    /// <summary>
    /// Reply 32/22: the digs left changed.
    /// </summary>
    public class S_MineCave_DigNumUpdate
    {
        public class data
        {
            public int digNum;
        }
    }
}
