namespace c2g
{
    /// <summary>
    /// Reply 32/21: the resets left changed.
    /// </summary>
    public class S_MineCave_ResetNumUpdate
    {
        public class data
        {
            public int resetNum;
        }
    }
}
